using UnityEngine;

/// <summary>
/// Sits on the camera's parent: the camera's position, the parent's rotation, the fov and the
/// follow and fixed modes that the cheat menu changes.
/// </summary>
public class CamMover : MonoBehaviour {

	public Camera cam;
	public float defaultFov = 60f;
	public float manualMoveStep = 1f;
	public bool followPlayerOnX;
	public bool fixedCam;
	private Vector3 ballOffset;

	void Start()
	{
		ballOffset = transform.position - GameManager.instance.playerBall.transform.position;
		if (GameManager.isUsingFixedCam) fixedCam = true;
	}

	// Keeps the start offset to the ball on the forward axis, and on X in follow mode; fixed holds.
	void Update()
	{
		if (fixedCam) return;
		Vector3 ballPos = GameManager.instance.playerBall.transform.position;
		Vector3 pos = transform.position;
		pos.z = ballPos.z + ballOffset.z;
		if (followPlayerOnX) pos.x = ballPos.x + ballOffset.x;
		transform.position = pos;
	}

	public Vector3 GetCamPos()
	{
		return cam.transform.position;
	}

	public void SetCamPos(Vector3 pos)
	{
		cam.transform.position = pos;
	}

	public Quaternion GetCamParentRot()
	{
		return transform.rotation;
	}

	public void SetCamParentRot(Quaternion rot)
	{
		transform.rotation = rot;
	}

	public float GetDefaultFov()
	{
		return defaultFov;
	}

	public void SetDefaultFov(float fov)
	{
		defaultFov = fov;
		cam.fieldOfView = fov;
	}

	public bool GetFollowPlayerOnX()
	{
		return followPlayerOnX;
	}

	public void SetFollowPlayerOnX(bool status)
	{
		followPlayerOnX = status;
	}

	public bool GetFixedCam()
	{
		return fixedCam;
	}

	public void SetFixedCam(bool status)
	{
		fixedCam = status;
	}

	public void MoveCamManually(Vector3 direction)
	{
		cam.transform.position += direction * manualMoveStep;
	}

	public void Cheat_ChangeCurrentFov(float value)
	{
		cam.fieldOfView += value;
	}

	public void Cheat_ChangeDefaultFov(float value)
	{
		SetDefaultFov (defaultFov + value);
	}
}
