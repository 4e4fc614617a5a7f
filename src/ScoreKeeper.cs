using UnityEngine;

/// <summary>
/// Carries the score and sublevel over a reload of the scene.
/// </summary>
public class ScoreKeeper : MonoBehaviour {

	public int score;
	public int sublevel;

	void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}

	public void SetScore(int value)
	{
		score = value;
	}

	public int GetScore()
	{
		return score;
	}

	public void SetSublevel(int value)
	{
		sublevel = value;
	}

	public int GetSublevel()
	{
		return sublevel;
	}
}
