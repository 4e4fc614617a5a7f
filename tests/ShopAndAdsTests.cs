/*
 * Tests the skin shop, the coin store, ads, player names, counters and pools around the game, each
 * starting from Play.Launch and often checking persistence with Play.Relaunch. Purchases and skin
 * choices live in Items' static fields and survive a relaunch. Store prices and approvals come
 * from StoreStandIn, and calls to the native side are checked as lines in Play's captured console
 * log. FrameLoop steps supply the time that rewards, ad delays and effects wait on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopAndAdsTests
{
	/// <summary>
	/// Prefix of the logged native calls; the checks append the method call text to it.
	/// </summary>
	const string bridge = "Android: org.roid.sharp.ILBridge.";

	[Fact]
	public void SkinShopSellsSwitchesAndUnlocksTheVideoSkin()
	{
		GameManager gm = Play.Launch();
		SkinManager shop = SkinManager.instance;
		Assert.Equal(new[] { 500, 1000, 1500, 2000 }, shop.premiumSkinItems.Select(item => item.cost));
		Assert.Equal("1000", shop.premiumSkinItems[1].coinTxt.text);
		Assert.Equal(shop.skinsVeteran, shop.veteranSkinItems.Select(item => item.skin));
		Assert.True(shop.veteranSkinItems[0].lockedBtn.activeSelf);
		Assert.Same(shop.defaultSkin, shop.selectedSkin);
		Transform panel = GameObject.Find("SkinPanel").transform;
		// Transform.Find walks these paths one slash-separated name at a time, so child names with
		// spaces and bracketed numbers must match exactly.
		Assert.Equal("经典", panel.Find("prSkinScroll/PremiumSkinBtn/Text").GetComponent<Text>().text);
		Assert.Equal("等级奖励", panel.Find("vetSkinScroll/VeteranSkinBtn (1)/Text (1)").GetComponent<Text>().text);
		Assert.Equal("皮肤", panel.Find("top/Text").GetComponent<Text>().text);

		// Buying the 1000-coin skin with 1200 coins leaves 200, equips the skin at once, and shows
		// its cancel button and its Kafa sprite on the GUI's skin button.
		Items.coinCountPlayerHas = 1200;
		SkinGridItem second = shop.premiumSkinItems[1];
		second.Buy();
		Assert.Equal(200, Items.coinCountPlayerHas);
		Assert.Same(second.skin, shop.selectedSkin);
		Assert.True(second.cancelBtn.activeSelf);
		Assert.Same(second.skin.Kafa, gm.guiManager.skinBtnKafa.sprite);
		// Cancel falls back to the default skin and shows the use button of an owned skin; Select
		// equips it again.
		second.Cancel();
		Assert.Same(shop.defaultSkin, shop.selectedSkin);
		Assert.True(second.useBtn.activeSelf);
		second.Select();
		Assert.Same(second.skin, shop.selectedSkin);

		// OpenYoutube does not equip the video skin itself: that happens on the next frame, for
		// free. Coins stay at 200, and the skin worn before shows its use button.
		SkinGridItem video = shop.premiumSkinItems[3];
		Assert.True(video.youtube.activeSelf);
		video.OpenYoutube();
		Assert.Same(second.skin, shop.selectedSkin);
		FrameLoop.Step();
		Assert.Same(video.skin, shop.selectedSkin);
		Assert.True(second.useBtn.activeSelf);
		Assert.Equal(200, Items.coinCountPlayerHas);

		// After a relaunch, the bought skin is still owned and the video skin no longer asks for a
		// video.
		Play.Relaunch();
		Assert.True(SkinManager.instance.premiumSkinItems[1].useBtn.activeSelf);
		Assert.False(SkinManager.instance.premiumSkinItems[3].youtube.activeSelf);
	}

	[Fact]
	public void CoinPacksShowPricesAndGrantOnlyApprovedPurchases()
	{
		// Prices are set before the load so the store fills its six labels during start-up.
		Play.Launch(() =>
		{
			for (int pack = 1; pack <= 6; pack++)
				StoreStandIn.SetPrice("com.lanbenex.insatiaio.pack" + pack, "¥" + pack);
		});
		InappController store = GameObject.Find("InappController").GetComponent<InappController>();
		Text[] labels = { store.pack1Price, store.pack2Price, store.pack3Price, store.pack4Price, store.pack5Price, store.pack6Price };
		Assert.Equal(new[] { "¥1", "¥2", "¥3", "¥4", "¥5", "¥6" }, labels.Select(label => label.text));

		// Without the store's approval, pack 2 fails with a logged reason and grants neither coins
		// nor the no-ads flag.
		store.BuyConsumable(2);
		Assert.True(Play.Logged("OnPurchaseFailed: FAIL. Product: 'com.lanbenex.insatiaio.pack2'"));
		Assert.Equal(0, Items.coinCountPlayerHas);
		Assert.False(Items.IsNoAds);

		// Once purchases are approved, pack 3 grants 4200 coins and also turns on no-ads.
		StoreStandIn.ApprovePurchases(true);
		store.BuyConsumable(3);
		Assert.Equal(4200, Items.coinCountPlayerHas);
		Assert.True(Items.IsNoAds);

		store.RestorePurchases();
		Assert.True(Play.Logged("RestorePurchases FAIL. Not supported on this platform. Current = Android"));
	}

	[Fact]
	public void AdsDelayInterstitialsAndPayTheVideoReward()
	{
		GameManager gm = Play.Launch();
		adController ads = GameObject.Find("adController").GetComponent<adController>();
		Assert.True(gm.guiManager.videoButton.activeSelf);

		// Interstitials are held back early on: after a further 49 s showAd shows nothing. One
		// second later it shows, unless IsNoAds is set.
		FrameLoop.RunSeconds(49);
		ads.showAd();
		Assert.False(Play.Logged("Heyzap: interstitial shown"));
		FrameLoop.RunSeconds(1);
		Items.IsNoAds = true;
		ads.showAd();
		Assert.False(Play.Logged("Heyzap: interstitial shown"));
		Items.IsNoAds = false;
		ads.showAd();
		Assert.True(Play.Logged("Heyzap: interstitial shown"));

		// The rewarded video calls the native side first and pays videoCoinReward only on the next
		// frame.
		ads.ShowIncentivizedAdForCoin();
		Assert.True(Play.Logged(bridge + "mediaLoadReward()"));
		Assert.Equal(0, Items.coinCountPlayerHas);
		FrameLoop.Step();
		Assert.Equal(gm.guiManager.videoCoinReward, Items.coinCountPlayerHas);

		MyAdvertisementManager.OnShowInnerAds(1);
		MyAdvertisementManager.OnShowBannerAds(false);
		MyAdvertisementManager.OnShowNativeAds(10);
		MyAdvertisementManager.OnShowScreenVideoAds(10);
		MyAdvertisementManager.OnShowLoopBannerAds(true);
		MyAdvertisementManager.OnHideBannerAds();
		MyAdvertisementManager.OnShowInnerVideoAds(10);
		// OnShowBannerAds(false) is logged as False because a bool formats with a capital letter;
		// the call text doubles as the failure message.
		foreach (string call in new[] { "mediaLoadInter()", "mediaLoadBanner(False)", "mediaLoadNative()", "mediaLoadScreenVideo()", "mediaLoopBanner()", "mediaHideBanner()", "mediaLoadInterVideo()" })
			Assert.True(Play.Logged(bridge + call), call);
	}

	[Fact]
	public void PlayerNameIsShownSavedAndKeptFromBots()
	{
		GameManager gm = Play.Launch();
		nameScript names = gm.nameScript;
		// With no saved name, the field is empty and getRandomName(true) gives a fixed default.
		// Saving an empty field writes no playerName key.
		Assert.Equal("", names.nameText.text);
		Assert.Equal("永不言败", names.getRandomName(true));
		names.setPlayerName();
		Assert.False(PlayerPrefs.HasKey("playerName"));

		names.nameText.text = "小蛇";
		names.setPlayerName();
		names = Play.Relaunch().nameScript;
		Assert.Equal("小蛇", names.nameText.text);
		Assert.Equal("小蛇", names.getRandomName(true));
		// Bot names, drawn 1000 times, never repeat the player's name and are expected to take
		// between 300 and 600 distinct values.
		string[] botNames = Enumerable.Range(0, 1000).Select(i => names.getRandomName(false)).ToArray();
		Assert.DoesNotContain("小蛇", botNames);
		Assert.InRange(botNames.Distinct().Count(), 300, 600);
	}

	[Fact]
	public void LaunchesAreCountedAndTheBestScoreKept()
	{
		Play.Launch();
		// Launch uses a new data folder, so the count starts at 1 and Relaunch adds one; posting
		// 300 then 200 keeps the best, 300.
		Assert.Equal(1, PlayerPrefs.GetInt("gameOpenCount"));
		Play.Relaunch();
		Assert.Equal(2, PlayerPrefs.GetInt("gameOpenCount"));

		GameServicesController.PostScoreToLeaderboard(300);
		GameServicesController.PostScoreToLeaderboard(200);
		Assert.Equal(300, Items.bestScore);
	}

	[Fact]
	public void PoolsReusePiecesAndGrowAndEffectsComeBack()
	{
		Play.Launch();
		poolManager pool = poolManager.instance;
		foreach (System.Func<Vector3, GameObject> spawn in new System.Func<Vector3, GameObject>[] { pool.SpawnBodyPart, pool.SpawnEatableObject, pool.SpawnEjectedMass })
		{
			GameObject piece = spawn(Vector3.one);
			Assert.True(piece.activeSelf);
			piece.SetActive(false);
			Assert.Same(piece, spawn(new Vector3(2, 3, 0)));
			Assert.Equal(new Vector3(2, 3, 0), piece.transform.position);
		}
		// The ejected mass just reused plus 199 more make 200 active pieces, the whole list, so
		// the next spawn grows it to 201.
		for (int i = 1; i < 200; i++)
			pool.SpawnEjectedMass(Vector3.zero);
		Assert.Equal(200, pool.ejectedMasses.Count);
		GameObject extra = pool.SpawnEjectedMass(Vector3.one);
		Assert.Equal(201, pool.ejectedMasses.Count);
		Assert.True(extra.activeSelf);

		ParticleManager.instance.PlayParticle(Vector3.one);
		ParticleSystem effect = GameObject.Find("Particle(Clone)").GetComponent<ParticleSystem>();
		// At 3.9 s the effect is still in use, so a new PlayParticle leaves it where it was; after
		// 4.1 s it is taken again, moved and played.
		FrameLoop.RunSeconds(3.9f);
		ParticleManager.instance.PlayParticle(new Vector3(5, 5, 0));
		Assert.Equal(Vector3.one, effect.transform.position);
		FrameLoop.RunSeconds(0.2f);
		ParticleManager.instance.PlayParticle(new Vector3(7, 7, 0));
		Assert.Equal(new Vector3(7, 7, 0), effect.transform.position);
		Assert.True(effect.isPlaying);
	}

	[Fact]
	public void BuyingWithTooFewCoinsOffersCoinsAndKeepsTheSkinLocked()
	{
		GameManager gm = Play.Launch();
		// 499 coins fall one short of the 500-coin skin: the coin-buy panel opens with a banner
		// call, nothing is spent, and the skin stays locked after a relaunch.
		Items.coinCountPlayerHas = 499;
		SkinManager.instance.premiumSkinItems[0].Buy();
		Assert.True(gm.guiManager.coinBuyPanel.activeSelf);
		Assert.True(Play.Logged(bridge + "mediaLoadBanner(True)"));
		Assert.Equal(499, Items.coinCountPlayerHas);
		Assert.Same(SkinManager.instance.defaultSkin, SkinManager.instance.selectedSkin);
		Play.Relaunch();
		Assert.True(SkinManager.instance.premiumSkinItems[0].buyBtn.activeSelf);
	}

	[Fact]
	public void TheSelectedSkinIsRestoredAtTheNextLaunch()
	{
		Play.Launch();
		// lastSelectedSkinID counts from 1 and the type index picks the list: ID 3 with type 0
		// restores skins[2] and premium item 2, while ID 2 with type 1 restores skinsVeteran[1].
		Items.lastSelectedSkinID = 3;
		Items.lastSelectedSkinTypeIndex = 0;
		GameManager gm = Play.Relaunch();
		SkinManager shop = SkinManager.instance;
		Assert.Same(shop.skins[2], shop.selectedSkin);
		Assert.True(shop.premiumSkinItems[2].cancelBtn.activeSelf);
		Assert.Same(shop.skins[2].Kafa, gm.guiManager.skinBtnKafa.sprite);

		Items.lastSelectedSkinID = 2;
		Items.lastSelectedSkinTypeIndex = 1;
		Play.Relaunch();
		shop = SkinManager.instance;
		Assert.Same(shop.skinsVeteran[1], shop.selectedSkin);
		Assert.True(shop.veteranSkinItems[1].cancelBtn.activeSelf);
	}

	[Fact]
	public void PackNumbersOutsideOneToSixBuyNothing()
	{
		Play.Launch();
		StoreStandIn.ApprovePurchases(true);
		InappController store = GameObject.Find("InappController").GetComponent<InappController>();
		// Pack numbers 0 and 7 start no purchase at all, so nothing is logged or granted.
		store.BuyConsumable(0);
		store.BuyConsumable(7);
		Assert.False(Play.Logged("Purchasing: com."));
		Assert.Equal(0, Items.coinCountPlayerHas);
		Assert.False(Items.IsNoAds);
	}
}
