// Stand-in for the Heyzap ads SDK: a fetched rewarded ad becomes available and tells the listener;
// shown, it plays to its end ("incentivized_result_complete") and is used up.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
			UnityEngine.Debug.Log("Heyzap: start " + publisherId);
		}

		public static void ShowMediationTestSuite()
		{
			UnityEngine.Debug.Log("Heyzap: mediation test suite");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			available = true;
			listener?.Invoke("available", "default");
		}

		public static bool IsAvailable()
		{
			return available;
		}

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			UnityEngine.Debug.Log("Heyzap: incentivized ad shown");
			listener?.Invoke("incentivized_result_complete", "default");
		}

		internal static void Reset()
		{
			listener = null;
			available = false;
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show()
		{
			UnityEngine.Debug.Log("Heyzap: interstitial shown");
		}
	}
}
