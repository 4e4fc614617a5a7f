/*
 * Drives one shop tile for a skin. Fill copies the skin's sprites into the preview images and
 * shows the use, buy or locked button from the unlock strings in Items; the click handlers forward
 * to SkinManager. For social-reward skins the buyBtn field is swapped to the matching social
 * button. Its handler plays a video ad whose callback unlocks and selects the skin.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class SkinGridItem : MonoBehaviour {

	public Skin skin ;
	public SkinType type; 
	public int skinId ;

	public Text coinTxt;
	public Text levelTxt;
	public GameObject useBtn;
	public GameObject cancelBtn;
	public GameObject buyBtn;
	public GameObject lockedBtn;
	public GameObject youtube;
	public GameObject facebook;
	public GameObject twitter;
	public int cost ;

	public Image boynuz1;
	public Image boynuz2;
	public Image kafa;
	public Image kuyruk;

	public Image govde1;
	public Image govde2;
	public Image govde3;
	public Image govde4;


	public void Fill(Skin _skin , SkinType _type , int id , int _cost , string levelNumber)
	{
		buyBtn.SetActive (false);
		youtube.SetActive (false);
		facebook.SetActive (false);
		twitter.SetActive (false);

		skin = _skin ;

		// Reassigning buyBtn makes later show and hide calls act on the social button;
		// SetAsFirstSibling moves the tile to the front of its grid.
		if (skin.isSocialReward) {
			if (skin.socialMedia == SocialMedias.youtube) {
				buyBtn = youtube;
			}

			if (skin.socialMedia == SocialMedias.facebook) {
				buyBtn = facebook;
			}

			if (skin.socialMedia == SocialMedias.twitter) {
				buyBtn = twitter;
			}
			transform.SetAsFirstSibling();
		}

		type = _type;
		skinId = id;
		cost = _cost ;

		coinTxt.text = cost.ToString() ;
		levelTxt.text = "等级 " + levelNumber;

		// Everything is hidden first, so at most one button stays visible after the type checks.
		useBtn.SetActive (false);
		cancelBtn.SetActive (false);
		buyBtn.SetActive (false);
		lockedBtn.SetActive (false);

		kafa.sprite = skin.Kafa;
		boynuz1.sprite = boynuz2.sprite = skin.Boynuz;

		govde1.sprite = govde4.sprite = govde3.sprite = govde2.sprite = skin.Govde;
		kuyruk.sprite = skin.Kuyruk;

		if (type == SkinType.premium) {
			// Ids are matched with underscores on both sides, so "_11_" does not count as
			// containing skin 1.
			if (Items.unlockedPrimativeSkins.Contains ("_" + skinId.ToString () + "_")) {
				useBtn.SetActive (true);
			} else {
				buyBtn.SetActive (true);
			}
		} else if (type == SkinType.veteran)
		{
			if (Items.unlockedExperienceSkins.Contains ("_" + skinId.ToString () + "_")) {
				useBtn.SetActive (true);
			} else {
				lockedBtn.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Called by SkinManager when another skin is chosen or the choice is cancelled.
	/// </summary>
	public void SetAsUse()
	{
		useBtn.SetActive (true);
		cancelBtn.SetActive (false);
		buyBtn.SetActive (false);
		lockedBtn.SetActive (false);
	}

	/// <summary>
	/// Shown on the tile of the skin currently selected.
	/// </summary>
	public void SetAsCancel()
	{
		useBtn.SetActive (false);
		cancelBtn.SetActive (true);
		buyBtn.SetActive (false);
		lockedBtn.SetActive (false);
	}

	public void Select()
	{
		// SkinManager reads type 0 as the premium list and 1 as the veteran list.
		SkinManager.instance.ChangeMySkin (skinId , (int)type);
	}

	public void Cancel()
	{
		SkinManager.instance.CancelMySkin ();
	}

	public void Buy()
	{

		SkinManager.instance.BuySkin (this);
	}




	public void OpenYoutube()
	{
		Debug.Log ("lordetec--打开youtube") ;
		// The ad callback unlocks the skin; the same flow serves all three social buttons.
		adController._Instance.ShowVideoAd (isfinish => UnlockSocialMedia ());
	}

	public void OpenFacebook()
	{
		Debug.Log ("lordetec--打开Facebook") ;
		adController._Instance.ShowVideoAd (isfinish => UnlockSocialMedia ());
	}

	public void OpenTwitter()
	{
		Debug.Log ("lordetec--打开Twitter") ;
		adController._Instance.ShowVideoAd (isfinish => UnlockSocialMedia ());
	}

	void UnlockSocialMedia()
	{
		// Appending id + "_" keeps the underscore-delimited form when the string already ends in
		// an underscore; then the skin is selected at once.
		Items.unlockedPrimativeSkins +=  skinId + "_";
		SkinManager.instance.ChangeMySkin (skinId , (int) type);
		AnalyticLogManager.UnlockPremiumSkin(skinId);
	}
}
