using UnityEngine;

/// <summary>
/// The maze level: where the player spawns, and whether this stage is a bonus stage.
/// </summary>
public class MazeBuilder : MonoBehaviour {

	public static bool isBonusStage;
	public Vector3 playerSpawnPosition;

	public Vector3 GetPlayerSpawnPosition()
	{
		return playerSpawnPosition;
	}
}
