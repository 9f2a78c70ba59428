// Stand-in for the ad service, which is not here: it shows no ad and writes one line for each call.
using System;

public enum eGameStates { MAINMENU }

public static class AdsManager {
	public static void ShowGameStateAd (eGameStates state) {
		Console.WriteLine("ad: " + state);
	}
}
