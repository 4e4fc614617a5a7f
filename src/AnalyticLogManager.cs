/*
 * Writes analytics events to the Unity log only. Every public method passes a fixed event name and
 * one value to LogEvent: 1 for the counter events, and an id, count or level for the rest.
 */
using UnityEngine;

/// <summary>
/// Logs each analytics event with its value.
/// </summary>
public static class AnalyticLogManager {

	static void LogEvent(string eventName, object value)
	{
		// One line per event, with the name and value joined by a colon; for example, UserLevels
		// with level 3 ends in "UserLevels:3".
		Debug.Log ("lordetec--Analytics--" + eventName + ":" + value);
	}

	public static void GrowBoosterUse()
	{
		LogEvent ("GrowBoosterUse", 1);
	}

	public static void GhostBoosterUse()
	{
		LogEvent ("GhostBoosterUse", 1);
	}

	public static void InnAppClicked(int packNumber)
	{
		LogEvent ("InnAppClicked", packNumber);
	}

	public static void InnAppBuy(string productId)
	{
		LogEvent ("InnAppBuy", productId);
	}

	public static void VideoRequestTotal()
	{
		LogEvent ("VideoRequestTotal", 1);
	}

	public static void UnlockPremiumSkin(int skinId)
	{
		LogEvent ("UnlockPremiumSkin", skinId);
	}

	public static void UnlockVeteranSkin(int skinId)
	{
		LogEvent ("UnlockVeteranSkin", skinId);
	}

	public static void ClassicSurviveTime(int seconds)
	{
		LogEvent ("ClassicSurviveTime", seconds);
	}

	public static void ClassicKillCount(int kills)
	{
		LogEvent ("ClassicKillCount", kills);
	}

	public static void UserLevels(int level)
	{
		LogEvent ("UserLevels", level);
	}
}
