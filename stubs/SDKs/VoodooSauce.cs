// Stand-in for the VoodooSauce SDK (ads, cross promotion, A/B cohorts): the player's cohort is the
// one it holds (none unless set); a rewarded video plays to its end, an interstitial closes at once.
using System;
using UnityEngine;

public static class VoodooSauce
{
	public static string playerCohort;

	public static string GetPlayerCohort()
	{
		return playerCohort;
	}

	public static void ShowRewardedVideo(Action<bool> callback)
	{
		Debug.Log("VoodooSauce: rewarded video watched");
		callback(true);
	}

	public static void ShowInterstitial(Action callback)
	{
		Debug.Log("VoodooSauce: interstitial closed");
		callback();
	}

	public static void ShowCrossPromo()
	{
		Debug.Log("VoodooSauce: show cross promo");
	}

	public static void HideCrossPromo()
	{
		Debug.Log("VoodooSauce: hide cross promo");
	}

	public static void ShowGDPRBanner()
	{
		Debug.Log("VoodooSauce: GDPR banner");
	}

	public static void OnGameStarted()
	{
		Debug.Log("VoodooSauce: game started");
	}

	public static void OnGameFinished(bool levelComplete, int score)
	{
		Debug.Log("VoodooSauce: game finished, complete " + levelComplete + ", score " + score);
	}

	public static void ShowCohortDebugMenu()
	{
		Debug.Log("VoodooSauce: cohort debug menu");
	}
}
