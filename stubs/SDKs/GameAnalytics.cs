// Stand-in for the GameAnalytics SDK: progression events are logged.
namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			UnityEngine.Debug.Log("GameAnalytics: " + progressionStatus + " " + progression01);
		}
	}
}
