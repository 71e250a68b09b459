using UnityEngine;
namespace SelteMex
{
	/// <summary>
	/// Static holders for ad and analytics IDs; all start null and must be assigned before use.
	/// </summary>
	public class AdIDs  {

    public static string AdmobBannerID;                       //Enter AdMOb Banner AdUNit ID
    public static string AdmobInterID;                        //Enter AdMOb Interestitial AdUNit ID
    public static string LeadboltAppTrackerID;                //Enter LeadBolt App Tracker ID --required if leadbolt is used.
    public static string HeyZapPublisherKey;
    public static string FlurryID;
    public static string PackageName;
    public static string GoogleAnalyticsID;
    public static string AppName;
    /// <summary>
    /// Used as the app's identifier across ad networks.
    /// </summary>
    public static string AppBundleID;                          // Enter Your App Package Name , this name is used to uniquely identify your Apps through all Ad Networks 
    public static string UnityAdID;
    public static string SuperSonicKey;
		
	}
}
