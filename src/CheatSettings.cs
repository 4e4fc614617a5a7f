/*
 * Holds the cheat menu's camera position, camera axis rotation, default fov, snake type and top-UI
 * flag in plain fields, each with a setter and a getter that only store and return it.
 */
using UnityEngine;

/// <summary>
/// Carries the cheat menu's camera, snake and UI settings over a reload of the scene.
/// </summary>
public class CheatSettings : MonoBehaviour {

	public Vector3 camPos;
	public Quaternion camAxisRot;
	public float defaultFov;
	public string snakeType;
	public bool mustHideTopUI;

	void Awake()
	{
		// Keeps this object when a new scene loads, so values set before a reload can still be
		// read after it.
		DontDestroyOnLoad (gameObject);
	}

	public void SetCamPos(Vector3 value)
	{
		camPos = value;
	}

	public Vector3 GetCamPos()
	{
		return camPos;
	}

	public void SetCamAxisRot(Quaternion value)
	{
		camAxisRot = value;
	}

	public Quaternion GetCamAxisRot()
	{
		return camAxisRot;
	}

	public void SetDefaultFov(float value)
	{
		defaultFov = value;
	}

	public float GetDefaultFov()
	{
		return defaultFov;
	}

	public void SetSnakeType(string value)
	{
		snakeType = value;
	}

	public string GetSnakeType()
	{
		return snakeType;
	}

	public void SetMustHideTopUI(bool value)
	{
		mustHideTopUI = value;
	}

	public bool GetMustHideTopUI()
	{
		return mustHideTopUI;
	}
}
