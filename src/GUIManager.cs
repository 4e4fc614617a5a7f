/*
 * Writes values into the HUD's texts and images and shows or hides its popups. Callers pass in
 * everything that is shown; the class holds only scene references, the video coin reward and the
 * popup display time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The round's HUD and popups, and the menu's skin button.
/// </summary>
public class GUIManager : MonoBehaviour {

	public Text scoreInGameTxt;
	public Text maxScoreInGameTxt;
	public Text eatenMass;
	public Text eatenEnemy;
	public Text survivalTime;
	public Text currentInterXpText;
	public Text nextXpLevelText;
	public Text currentXpLevelText;

	public Image growBoosterTimeImage;
	public Image ghostBoosterTimeImage;
	public Image currentInterXpProgresImage;

	public GameObject coinBuyPanel;
	public GameObject statisticsPopUp;

	public GameObject videoButton;
	public int videoCoinReward = 100;

	public Image skinBtnKafa;
	public Image skinBtnGovde;
	public Image skinBtnBoynuz;
	public Image skinBtnKuyruk;

	public GameObject doubleXpPopUp;
	public Text doubleXpText;

	public GameObject earnedXpPopUp;
	public Text earnedXpText;
	public float earnedXpShowTime = 2f;

	public GameObject xpLevelReachedPopUp;
	public Text xpLevelReachedText;
	public GameObject newSkinUnlocked;

	public void SetVideoButton(bool isAvailable)
	{
		videoButton.SetActive (isAvailable);
	}

	public void AfterEarnCoinWithVideo()
	{
		// Items keeps coins in PlayerPrefs, so the reward is added to the saved count: 250 coins
		// plus the default 100 gives 350.
		Items.coinCountPlayerHas += videoCoinReward;
	}

	public void SetSkinButtonUI(Skin skin)
	{
		skinBtnKafa.sprite = skin.Kafa;
		skinBtnGovde.sprite = skin.Govde;
		skinBtnBoynuz.sprite = skin.Boynuz;
		skinBtnKuyruk.sprite = skin.Kuyruk;
	}

	public void SetDoubleXpPopUp(bool show, int xp)
	{
		doubleXpPopUp.SetActive (show);
		// The text is set even when show is false, so a hidden popup still holds the last XP value
		// passed in.
		doubleXpText.text = xp.ToString ();
	}

	/// <summary>
	/// This is a coroutine and must be run with StartCoroutine. The popup shows "+" and the amount
	/// for earnedXpShowTime seconds, 2 by default, then hides again.
	/// </summary>
	public IEnumerator PlayEarnedXPAnim(string xp)
	{
		earnedXpText.text = "+" + xp;
		earnedXpPopUp.SetActive (true);
		yield return new WaitForSeconds (earnedXpShowTime);
		earnedXpPopUp.SetActive (false);
	}

	public void ShowXpLevelReachedPopUp(int level, bool newSkin)
	{
		xpLevelReachedPopUp.SetActive (true);
		xpLevelReachedText.text = level.ToString ();
		// The level popup is shown on every call; the new-skin badge is shown only when newSkin is
		// true.
		newSkinUnlocked.SetActive (newSkin);
	}
}
