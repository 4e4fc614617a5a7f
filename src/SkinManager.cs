/*
 * Defines Skin, a serializable bundle of four sprites with social-reward flags, and SkinManager, a
 * scene singleton set in Awake. Start reads premium costs from a text resource and builds one
 * SkinGridItem per premium and veteran skin. It then restores the choice stored in Items unless
 * useSkinManager is off. ChangeMySkin and CancelMySkin keep Items.lastSelectedSkinID and
 * TypeIndex, selectedSkin and the tile buttons in step; BuySkin spends coins before selecting.
 * Player.MyStart takes selectedSkin for the human and GetRandomSkin for AI.
 */
using UnityEngine ;
using UnityEngine.UI ;
using System.Collections.Generic ;

[System.Serializable]
public class Skin
{
	public Sprite Kafa ;
	public Sprite Govde ;
	public Sprite Boynuz ;
	public Sprite Kuyruk ;
	public bool isSocialReward ;
	public SocialMedias socialMedia;
}

public class SkinManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the most recently awakened instance wins.
	/// </summary>
	public static SkinManager instance ;

	public Skin defaultSkin;
	public Skin selectedSkin ;

	public List<Skin> skins;
	public List<Skin> skinsVeteran;

	public GameObject skinGridPrefab ;
	public List<SkinGridItem> premiumSkinItems;
	public RectTransform premiumSkinGrid;

	public List<SkinGridItem> veteranSkinItems;
	public RectTransform veteranSkinGrid;

	private TextAsset costAsset;
	private string[] costArray;
	/// <summary>
	/// costs[i] prices skins[i], so the resource needs at least one line per premium skin.
	/// </summary>
	public List<int> costs;

	public bool useSkinManager = true;

	void Awake()
	{
		instance = this;
	}

	void Start () {
		costAsset = Resources.Load ("primativeCoins") as TextAsset ;
		// Each line must parse as an integer; int.Parse throws on any other text, including an
		// empty final line.
		costArray = costAsset.text.Split ('\n') ;

		for (int i = 0 ; i < costArray.Length; i++) {
			costs.Add (int.Parse (costArray [i])) ;
		}

		// Width starts at 732 and grows 525 per tile: four skins give 2832.
		premiumSkinGrid.sizeDelta = new Vector2 (0, 732);
		veteranSkinGrid.sizeDelta = new Vector2 (0, 732);

		for (int i = 0 ; i < skins.Count; i++) {
			GameObject go = Instantiate (skinGridPrefab) ;
			go.transform.SetParent (premiumSkinGrid.transform);
			go.transform.localScale = Vector3.one;

			premiumSkinGrid.sizeDelta += new Vector2 (525, 0);
			// Tile ids are 1-based, and the level label is id * 5, so the third skin gets id 3 and
			// label 15.
			go.GetComponent<SkinGridItem> ().Fill (skins [i] , SkinType.premium , i+1 , costs[i] , ((i+1) * 5).ToString()) ;
			premiumSkinItems.Add (go.GetComponent<SkinGridItem>());
		}

		for (int i = 0 ; i < skinsVeteran.Count; i++) {
			GameObject go = Instantiate (skinGridPrefab) ;
			go.transform.SetParent (veteranSkinGrid.transform);
			go.transform.localScale = Vector3.one;

			veteranSkinGrid.sizeDelta += new Vector2 (525, 0);
			// Veteran tiles carry a fixed cost of 10000.
			go.GetComponent<SkinGridItem> ().Fill (skinsVeteran [i] , SkinType.veteran , i+1 , 10000 , ((i+1) * 5).ToString()) ;
			veteranSkinItems.Add (go.GetComponent<SkinGridItem>());
		}

		// With the manager off, the stored choice, UI button and label setup are all skipped.
		if (!useSkinManager) {
			selectedSkin = GetRandomSkin () ;
			return;
		}

		// -1 means the default skin; otherwise the stored id minus one indexes the tile list of
		// the stored type.
		if (Items.lastSelectedSkinID == -1) {
			selectedSkin = defaultSkin ;
		} else {
			if (Items.lastSelectedSkinTypeIndex == 0) {
				selectedSkin = premiumSkinItems [Items.lastSelectedSkinID - 1].skin;
				premiumSkinItems [Items.lastSelectedSkinID - 1].SetAsCancel ();
			} else if (Items.lastSelectedSkinTypeIndex == 1) {
				selectedSkin = veteranSkinItems [Items.lastSelectedSkinID - 1].skin;
				veteranSkinItems [Items.lastSelectedSkinID - 1].SetAsCancel ();
			}
		}

		GameManager.instance.guiManager.SetSkinButtonUI (selectedSkin) ;
		Chinesization ();
	}

	/// <summary>
	/// Index is 0-based into the lists, unlike the 1-based skinId, and any type other than premium
	/// reads the veteran list; the three getters below follow the same pattern.
	/// </summary>
	public Sprite GetGovde(int index , SkinType type)
	{
		if (type == SkinType.premium) {
			return skins [index].Govde ;
		} else {
			return skinsVeteran [index].Govde ;
		}
	}

	public Sprite GetKafa(int index , SkinType type)
	{
		if (type == SkinType.premium) {
			return skins [index].Kafa ;
		} else {
			return skinsVeteran [index].Kafa ;
		}
	}

	public Sprite GetBoynuz(int index , SkinType type)
	{
		if (type == SkinType.premium) {
			return skins [index].Boynuz ;
		} else {
			return skinsVeteran [index].Boynuz ;
		}
	}

	public Sprite GetKuyruk(int index , SkinType type)
	{
		if (type == SkinType.premium) {
			return skins [index].Kuyruk ;
		} else {
			return skinsVeteran [index].Kuyruk ;
		}
	}

	public void BuySkin(SkinGridItem newSkinItem)
	{
		Debug.Log ("lordetec--SkinManager--BuySkin") ;
		// Exactly enough coins is enough to buy; otherwise the coin purchase panel is opened.
		if (Items.coinCountPlayerHas >= newSkinItem.cost) {
			Items.coinCountPlayerHas -= newSkinItem.cost ;
			Items.unlockedPrimativeSkins +=  newSkinItem.skinId + "_";
			ChangeMySkin (newSkinItem.skinId , (int) newSkinItem.type);
			AnalyticLogManager.UnlockPremiumSkin(newSkinItem.skinId);
		} else {
			MyAdvertisementManager.OnShowBannerAds(true);
			GameManager.instance.guiManager.coinBuyPanel.SetActive (true);
		}
	}

	public void ChangeMySkin(int _skinID , int _typeId)
	{
		// The previous tile goes back to Use before the new one is marked Cancel. A type index
		// other than 0 or 1 stores the ids but leaves selectedSkin unchanged.
		if (Items.lastSelectedSkinID != -1) {
			if (Items.lastSelectedSkinTypeIndex == 0) {
				premiumSkinItems [Items.lastSelectedSkinID - 1].SetAsUse ();
			} else if (Items.lastSelectedSkinTypeIndex == 1) {
				veteranSkinItems [Items.lastSelectedSkinID - 1].SetAsUse ();
			}
		}

		Items.lastSelectedSkinID = _skinID;
		Items.lastSelectedSkinTypeIndex = _typeId;
		if (Items.lastSelectedSkinTypeIndex == 0) {
			selectedSkin = premiumSkinItems [Items.lastSelectedSkinID - 1].skin;
			premiumSkinItems [Items.lastSelectedSkinID - 1].SetAsCancel ();
		} else if (Items.lastSelectedSkinTypeIndex == 1) {
			selectedSkin = veteranSkinItems [Items.lastSelectedSkinID - 1].skin;
			veteranSkinItems [Items.lastSelectedSkinID - 1].SetAsCancel ();
		}
		GameManager.instance.guiManager.SetSkinButtonUI (selectedSkin);
	}

	public void CancelMySkin()
	{
		if (Items.lastSelectedSkinID != -1) {
			if (Items.lastSelectedSkinTypeIndex == 0) {
				premiumSkinItems [Items.lastSelectedSkinID - 1].SetAsUse ();
			} else if (Items.lastSelectedSkinTypeIndex == 1) {
				veteranSkinItems [Items.lastSelectedSkinID - 1].SetAsUse ();
			}
		}

		// Only the id is reset; -1 is what Start and ChangeMySkin test, so the old type index does
		// no harm.
		Items.lastSelectedSkinID = -1 ;
		selectedSkin = defaultSkin;
		GameManager.instance.guiManager.SetSkinButtonUI (selectedSkin);
	}

	public Skin GetRandomSkin()
	{
		// 20% default, 40% premium, 40% veteran; Random.Range excludes its max, and both lists
		// must be non-empty.
		int random = Random.Range (0, 100);

		if (random < 20) {
			return defaultSkin;
		} else if (random < 60) {
			return skins [Random.Range (0, skins.Count)] ;
		} else {
			return skinsVeteran [Random.Range (0, skinsVeteran.Count)] ;
		}
	}

	/// <summary>
	/// Sets fixed label texts on children found by path under premiumSkinGrid's grandparent; each
	/// path must exist or Find returns null.
	/// </summary>
	private void Chinesization(){
		premiumSkinGrid.transform.parent.parent.Find ("PremiumSkinBtn/Text").GetComponent<Text> ().text = "经典";
		premiumSkinGrid.transform.parent.parent.Find ("VeteranSkinBtn/Text (1)").GetComponent<Text> ().text = "等级奖励";
		premiumSkinGrid.transform.parent.parent.Find ("prSkinScroll/PremiumSkinBtn/Text").GetComponent<Text> ().text = "经典";
		premiumSkinGrid.transform.parent.parent.Find ("top/Text").GetComponent<Text> ().text = "皮肤";
		premiumSkinGrid.transform.parent.parent.Find ("vetSkinScroll/VeteranSkinBtn (1)/Text (1)").GetComponent<Text> ().text = "等级奖励";
	}

	void OnEnable () {
		Debug.Log ("lordetec--SkinManager--OnEnable") ;
	}
}
