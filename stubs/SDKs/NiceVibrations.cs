// Stand-in for the NiceVibrations haptics SDK (the device's vibration): each haptic is logged.
namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes
	{
		Selection,
		Success,
		Warning,
		Failure,
		LightImpact,
		MediumImpact,
		HeavyImpact
	}

	public static class MMVibrationManager
	{
		public static void Haptic(HapticTypes type)
		{
			UnityEngine.Debug.Log("Haptic: " + type);
		}
	}
}
