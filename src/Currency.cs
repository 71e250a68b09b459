using UnityEngine;
/// <summary>
/// Coin balance persisted in PlayerPrefs under "Coins".
/// </summary>
public class Currency
{
		private static int _Coins;
	
		public static int GetCoinAmount()
		{
		
			// Reloads from PlayerPrefs on each read, so saved values win over unsaved memory.
			ManagePlayerPrefs ();
			return _Coins;

		}
		/// <summary>
		/// Loads the saved value first, so coins given before any read keep the balance; deductions
		/// floor at 0, e.g. 5 minus 8 saves 0.
		/// </summary>
		public static void UpdateCoins(int coins,bool deductCoins)
		{
			ManagePlayerPrefs ();
			if (!deductCoins) {
						_Coins += coins;
			}else if(deductCoins){
			
				_Coins -= coins;
				if(_Coins <= 0)
				{
				_Coins  = 0;
				}
				
			}
			ManagePlayerPrefs (false);
				

		}
		private static void ManagePlayerPrefs(bool getCoins=true)
		{
		if(getCoins)
		{
				_Coins = PlayerPrefs.GetInt ("Coins", 0);
				}else{
				
		PlayerPrefs.SetInt ("Coins", _Coins);
		
				}
	


		}
	
}
