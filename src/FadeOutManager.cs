using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, the screen fades to black.
/// </summary>
public class FadeOutManager : MonoBehaviour {

	public Image fadeImage;
	public float fadeSpeed = 2f;

	void Update()
	{
		Color color = fadeImage.color;
		color.a = Mathf.Min (1f, color.a + fadeSpeed * Time.deltaTime);
		fadeImage.color = color;
	}
}
