/*
 * Scales the RGB of waypointsColor by a multiplier for every waypoint and keeps its alpha; with
 * white and 0.5, each waypoint becomes mid grey.
 */
using UnityEngine;

/// <summary>
/// Tints the level's waypoints.
/// </summary>
public class ColorManager : MonoBehaviour {

	public SpriteRenderer[] waypoints;
	public Color waypointsColor = Color.white;

	public void SetWaypointsColorMultiplier(float multiplier)
	{
		foreach (SpriteRenderer waypoint in waypoints) {
			waypoint.color = new Color (waypointsColor.r * multiplier, waypointsColor.g * multiplier, waypointsColor.b * multiplier, waypointsColor.a);
		}
	}
}
