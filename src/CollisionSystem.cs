using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps where each snake's parts lie, one record per unit cell of the arena; removed parts go back
/// to poolManager's pool.
/// </summary>
public class CollisionSystem : MonoBehaviour {

	public static CollisionSystem instance;
	public Dictionary<Vector2, ColResult> cells = new Dictionary<Vector2, ColResult>();

	void Awake()
	{
		instance = this;
	}

	static Vector2 CellOf(Vector3 position)
	{
		return new Vector2(Mathf.Floor(position.x), Mathf.Floor(position.y));
	}

	public void AddBodyPart(int playerID, float size, int index, Vector3 position)
	{
		ColResult record = new ColResult();
		record.playerID = playerID;
		record.size = (int)size;
		record.index = index;
		cells[CellOf(position)] = record;
	}

	/// <summary>
	/// The tail has moved on: the player's record in that cell goes, another player's stays.
	/// </summary>
	public void RemoveBodyPart(int playerID, Vector3 position)
	{
		Vector2 cell = CellOf(position);
		ColResult record;
		if (cells.TryGetValue(cell, out record) && record.playerID == playerID)
		{
			cells.Remove(cell);
		}
	}

	/// <summary>
	/// An inactive piece counts as free in the pool, so deactivating returns it.
	/// </summary>
	public void AddDeadBody(GameObj deadPart)
	{
		deadPart.Transform.gameObject.SetActive(false);
	}
}
