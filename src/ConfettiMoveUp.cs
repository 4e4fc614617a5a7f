using UnityEngine;

/// <summary>
/// While enabled, the confetti rain rises.
/// </summary>
public class ConfettiMoveUp : MonoBehaviour {

	public float speed = 10f;

	void Update()
	{
		transform.position += Vector3.up * speed * Time.deltaTime;
	}
}
