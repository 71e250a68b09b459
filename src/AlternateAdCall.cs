using UnityEngine;

/// <summary>
/// Alternates each screen's interstitial between a primary and an alternate placement on every
/// call.
/// </summary>
public class AlternateAdCall {
	
	/// <summary>
	/// Records which placement was last requested.
	/// </summary>
	public static string PLaceToShow = string.Empty;

	//use this as flag cotrol which add unit should run.

	public static bool MainMenu = true; //Place where ad should fire for MainMenu screen
	
	public static bool LevelSelection = true;//Place where ad should fire for LevelSelection screen
	
	public static bool Gameplay = true;  //Place where ad should fire for Gameplay screen
	
	public static bool Pause = true;//Place where ad should fire for Pause menu...
	
	public static bool LevelSuccess = true;//Place where ad should fire for LevelSucceed menu...
	
	public static bool LevelFail = true; //Place where ad should fire for LevelFail menu...
	
	public static bool AdFail = true;	 //Place where ad should fire if Ad fails...
	
	
	// this methods chooses between Ad1 and Ad2..
	
	public static void CallInterstitialAd (string Adplace){
		//Main Menu..
		if(Adplace.Contains("MainM")){
			if(MainMenu){
				PLaceToShow = "MainMenu";
				SelteMex.MelrovikAds.getInterestitial("MainMenu");
			}else{
				PLaceToShow = "AlternateMainMenu";
				SelteMex.MelrovikAds.getInterestitial("MainMenuAlternate");
			}
			
			// Toggling after every call gives primary, alternate, primary, and so on, per screen
			// independently.
			MainMenu = !(MainMenu);
			
			//LevelSelect.....
		}else if (Adplace.Contains("LevelSelect")){
			
			if(LevelSelection){
				PLaceToShow = "LEvelselect";
				SelteMex.MelrovikAds.getInterestitial("LevelSelection");
			}else{
				PLaceToShow = "AlternateLevelselect";
				SelteMex.MelrovikAds.getInterestitial("LevelSelectionAlternate");
			}
			
			LevelSelection = !(LevelSelection);
			//Gameplay....
			
		}else if(Adplace.Contains("Gamepl")){
			
			if(Gameplay){
				PLaceToShow = "Gameplay";
				SelteMex.MelrovikAds.getInterestitial("Gameplay");
			}else{
				PLaceToShow = "AlternateGameplay";
				SelteMex.MelrovikAds.getInterestitial("GameplayAlternate");
			}
			
			Gameplay = !Gameplay;
			
			//Pause...
		}else if(Adplace.Contains("Paus")){
			
			if(Pause){
				PLaceToShow = "Pause";
				SelteMex.MelrovikAds.getInterestitial("Pause");
			}else{
				PLaceToShow = "AlternatePause";
				SelteMex.MelrovikAds.getInterestitial("PauseAlternate");
			}
			
			Pause =!(Pause);
			
			
			//LevelCompleted....
		}else if(Adplace.Contains("LevelSucc")){
			
			if(LevelSuccess){
				PLaceToShow = "Levelsuccess";
				SelteMex.MelrovikAds.getInterestitial("LevelSuccess");
			}else{
				PLaceToShow = "alternateLevelsucc";
				SelteMex.MelrovikAds.getInterestitial("LevelSuccessAlternate");
			}
			LevelSuccess = !(LevelSuccess);
			
			//LevelFail...
		}else if(Adplace.Contains("LevelFai")){
			
			if(LevelFail){
				PLaceToShow = "levelFail";
				SelteMex.MelrovikAds.getInterestitial("LevelFail");
			}else{
				PLaceToShow = "alternateLevelfail";
				SelteMex.MelrovikAds.getInterestitial("LevelFailAlternate");
			}
			
			LevelFail = !(LevelFail);
			
			
			//AdFailed....
		}else if(Adplace.Contains("AdFai")){
			
			if(AdFail){
				PLaceToShow = "adfail";
				SelteMex.MelrovikAds.getInterestitial("AdFail");
			}else{
				PLaceToShow = "alternateadfail";
				SelteMex.MelrovikAds.getInterestitial("AdFailAlternate");
			}
			
			AdFail = !(AdFail);
			
		}
	}

}
