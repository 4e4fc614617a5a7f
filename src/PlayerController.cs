using UnityEngine;
using System.Collections;

/// <summary>
/// The maze snake's state: speed, colour type, mouth, movement and the ball's collision.
/// </summary>
public class PlayerController : MonoBehaviour {

	public Playerball playerBall;
	public float moveSpeed;
	public float swipeSpeedBoost;
	public string snakeColorType = "default";
	public bool isMouthOpen;
	public bool isMoving;
	public float endMapAnimationTime = 1f;

	public void SetMoveSpeed(float speed)
	{
		moveSpeed = speed;
	}

	public void SetSwipeSpeedBoost(float boost)
	{
		swipeSpeedBoost = boost;
	}

	public void SetSnakeColorType(string type)
	{
		snakeColorType = type;
	}

	public string GetSnakeColorType()
	{
		return snakeColorType;
	}

	public void OpenMouth()
	{
		isMouthOpen = true;
	}

	public void CloseMouth()
	{
		isMouthOpen = false;
	}

	public void SetIsMoving(bool status)
	{
		isMoving = status;
	}

	public void ToggleCollision(bool status)
	{
		playerBall.GetComponent<SphereCollider> ().enabled = status;
	}

	/// <summary>
	/// After a revive the snake takes up where it stopped, moving again.
	/// </summary>
	public void RestoreSnakeAtPreviousState()
	{
		isMoving = true;
	}

	/// <summary>
	/// The end-of-level animation: the mouth opens, then closes, and it ends by itself.
	/// </summary>
	public IEnumerator PlayEndMapAnimation()
	{
		OpenMouth ();
		yield return new WaitForSeconds (endMapAnimationTime);
		CloseMouth ();
	}
}
