using UnityEngine;

/// <summary>
/// The maze snake's head ball: its collider sits on this object, its mesh and trail in its children.
/// </summary>
public class Playerball : MonoBehaviour {

	public bool tailBonusEnabled;

	public void SetTailBonusEnabled(bool status)
	{
		tailBonusEnabled = status;
	}

	public void EnableTrail()
	{
		GetComponentInChildren<TrailRenderer> ().enabled = true;
	}

	/// <summary>
	/// The larger the value, the thinner the trail: 2 while the ball shows, 1000 while it is hidden.
	/// </summary>
	public void HideTrailForCheatHidePlayer(float value)
	{
		GetComponentInChildren<TrailRenderer> ().widthMultiplier = 1f / value;
	}
}
