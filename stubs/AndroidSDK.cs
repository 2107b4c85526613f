// Stand-in for the Android bridge (device, ads, leaderboard and billing): each call prints itself. A purchase is
// never paid here, so nothing answers with onPaymentSuccess.
using System;
using UnityEngine;

public class AndroidSDK
{
	public static readonly AndroidSDK Instance = new AndroidSDK();

	static void Print(string call) { Console.WriteLine("[android] " + call); }

	public void showBanner() { Print("showBanner"); }
	public void closeBanner() { Print("closeBanner"); }
	public void showInsterstitial() { Print("showInterstitial"); }
	public void showInsterstitialInPos(int pos) { Print("showInterstitial at " + pos); }
	public void showLeaderboards() { Print("showLeaderboards"); }
	public void submitScore(string leaderboardId, int score) { Print("submitScore " + score); }
	public void showInfo(string info) { Print("showInfo " + info); }
	public void purchase(string itemId) { Print("purchase " + itemId + ": unpaid"); }

	public void exitGame()
	{
		Print("exitGame");
		Application.Quit();
	}
}
