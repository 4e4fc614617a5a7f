using UnityEngine;

/// <summary>
/// Saved player data; each value is kept in PlayerPrefs under its own name.
/// </summary>
public static class Items {

	public static int coinCountPlayerHas
	{
		get { return PlayerPrefs.GetInt ("coinCountPlayerHas", 0); }
		set { PlayerPrefs.SetInt ("coinCountPlayerHas", value); }
	}

	public static bool IsNoAds
	{
		get { return PlayerPrefs.GetInt ("IsNoAds", 0) == 1; }
		set { PlayerPrefs.SetInt ("IsNoAds", value ? 1 : 0); }
	}

	/// <summary>
	/// Premium skin ids as "_1_3_"; none at first.
	/// </summary>
	public static string unlockedPrimativeSkins
	{
		get { return PlayerPrefs.GetString ("unlockedPrimativeSkins", "_"); }
		set { PlayerPrefs.SetString ("unlockedPrimativeSkins", value); }
	}

	/// <summary>
	/// Veteran skin ids; bracket 0 (levels 0 to 4) is the default skin, unlocked from the start.
	/// </summary>
	public static string unlockedExperienceSkins
	{
		get { return PlayerPrefs.GetString ("unlockedExperienceSkins", "_0_"); }
		set { PlayerPrefs.SetString ("unlockedExperienceSkins", value); }
	}

	public static int lastSelectedSkinID
	{
		get { return PlayerPrefs.GetInt ("lastSelectedSkinID", -1); }
		set { PlayerPrefs.SetInt ("lastSelectedSkinID", value); }
	}

	public static int lastSelectedSkinTypeIndex
	{
		get { return PlayerPrefs.GetInt ("lastSelectedSkinTypeIndex", 0); }
		set { PlayerPrefs.SetInt ("lastSelectedSkinTypeIndex", value); }
	}

	public static int currentXpLevel
	{
		get { return PlayerPrefs.GetInt ("currentXpLevel", 0); }
		set { PlayerPrefs.SetInt ("currentXpLevel", value); }
	}

	public static int currentInterXp
	{
		get { return PlayerPrefs.GetInt ("currentInterXp", 0); }
		set { PlayerPrefs.SetInt ("currentInterXp", value); }
	}

	public static int bestScore
	{
		get { return PlayerPrefs.GetInt ("bestScore", 0); }
		set { PlayerPrefs.SetInt ("bestScore", value); }
	}
}
