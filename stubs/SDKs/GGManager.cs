// Stand-in for GGManager, the ad bridge's switches: getwudian reads the revive switch (on here)
// into wudian; Log logs.
using UnityEngine;

public static class GGManager
{
	public static int wudian;
	public static int reviveSwitch = 1;

	public static void getwudian()
	{
		wudian = reviveSwitch;
		Log("revive switch " + wudian);
	}

	public static void Log(string message)
	{
		Debug.Log("GGManager: " + message);
	}
}
