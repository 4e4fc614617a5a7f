/*
 * Drives GameManager through whole scenes: Play.Launch starts the program on a new save folder,
 * and Play.Relaunch restarts it on the same data. FrameLoop.Step, Run and RunSeconds advance
 * frames so coroutines, timers and scene loads finish before the checks. The checks read HUD
 * texts, the save file, Time.timeScale, the camera and GameManager's static fields such as
 * currentLevel, highScore and skinStates. Those statics outlive a scene load, so anything set
 * before a reload is looked for on the new GameManager.instance.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameManagerTests
{
	[Fact]
	public void SceneStartLoadsTheSaveAppliesTheCohortAndCarriesTheKeepersOver()
	{
		// The save and the cohort go in through beforeLoad, which Play runs before scene 1 loads,
		// so the start sequence already sees them.
		GameManager gm = Play.Launch(() =>
		{
			File.WriteAllText(Play.SaveFile, "{\"savedCurrentLevel\":6,\"savedHighScore\":250,\"savedCoins\":40,\"savedCurrentSkinIndex\":0,\"savedHapticsDisabled\":false}");
			VoodooSauce.playerCohort = "IncreaseSnakeSpeed";
		});

		// The HUD shows the stored level plus one: savedCurrentLevel 6 appears as 7, just as a
		// fresh start at level 0 shows 1.
		Assert.Equal("等级 7", gm.levelUI_SimpleText.text);
		Assert.True(gm.highScoreUI.gameObject.activeSelf);
		Assert.Equal("250", gm.highScoreUI.text);
		Assert.Equal("40", gm.coinsUI.text);
		Assert.Equal(35f, gm.playerController.moveSpeed);
		Text[] revive = gm.revive_NoThanks_Parent.GetComponentsInChildren<Text>(true);
		Assert.Equal("复活?", revive[0].text);
		Assert.Equal("不了", revive[1].text);
		Assert.Equal("点击继续", gm.tapToContinueUI.GetComponentInChildren<Text>(true).text);
		Assert.Equal(new Vector3(50, 0, 50), gm.gameStarter.transform.position);
		Assert.True(gm.gameStarter.activeSelf);
		Assert.Equal(1f, gm.sleekSettingsObj.vignetteBeginRadius);
		Assert.True(gm.swipeInputReceiver.activeSelf);
		Assert.True(gm.playerBall.GetComponent<SphereCollider>().enabled);
		Assert.True(gm.particleDust.activeSelf);
		Assert.True(Play.Logged("Haptic: HeavyImpact"));

		// Score, ScoreKeeper, snake colour and cheat settings are set up before Restart so they
		// can be checked on the reloaded scene.
		gm.UpdateScore(120);
		gm.CreateScoreKeeper();
		gm.Cheat_SetSnakeColorType("neon");
		gm.CreateCheatSettings();
		gm.Restart();
		// The reload Restart asks for takes place within this step; only afterwards is
		// GameManager.instance the new scene's object, with currentSubLevel expected at 2.
		FrameLoop.Step();
		GameManager next = GameManager.instance;
		Assert.NotSame(gm, next);
		Assert.Equal("120", next.scoreUI.text);
		Assert.Equal(2, GameManager.currentSubLevel);
		Assert.Equal("neon", next.playerController.GetSnakeColorType());
	}

	[Fact]
	public void ScoreAndCoinsUpdateTheHudAndTheLastPelletCompletesTheLevel()
	{
		GameManager gm = Play.Launch();
		gm.UpdateScore(30);
		Assert.Equal("30", gm.scoreUI.text);
		// UpdateScore pops the score label to a scale of 1.35, checked to three decimals; ten
		// frames later it has eased back to between 1 and 1.05.
		Assert.Equal(1.35f, gm.scoreUI.GetComponent<RectTransform>().localScale.x, 3);
		Assert.Equal(30, GameManager.highScore);
		FrameLoop.Run(10);
		Assert.InRange(gm.scoreUI.GetComponent<RectTransform>().localScale.x, 1f, 1.05f);

		gm.IncreaseCoins(5);
		Assert.Equal("5", gm.coinsUI.text);
		Assert.Equal("5", gm.shopCoinsUI.text);
		Assert.True(gm.audiosource3.isPlaying);

		// With 2 pellets, the first decrement leaves currentLevel at 0; the second reaches zero,
		// completes the level and raises currentLevel to 1.
		gm.SetTotalPellets(2);
		gm.DecrementTotalPellets();
		Assert.Equal(0, GameManager.currentLevel);
		gm.DecrementTotalPellets();
		Assert.Equal(1, GameManager.currentLevel);
	}

	[Fact]
	public void LevelCompleteSavesPlaysTheEndAndContinuesToTheNextLevel()
	{
		GameManager gm = Play.Launch();
		gm.UpdateScore(40);
		gm.LevelComplete();
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Contains("\"savedCurrentLevel\":1", File.ReadAllText(Play.SaveFile));
		Assert.Equal(40, GameObject.FindGameObjectWithTag("ScoreKeeper").GetComponent<ScoreKeeper>().GetScore());

		FrameLoop.Run(70);
		Assert.Equal(gm.exitPoleRefPos.transform.position, gm.exitPole.transform.position);
		Transform rain = GameObject.Find("ConfettiRain(Clone)").transform;
		float rainY = rain.position.y;
		FrameLoop.Step();
		Assert.True(rain.position.y > rainY);
		// The completed text uses the already raised currentLevel: the level shown as 1 while
		// stored as 0 is finished, currentLevel becomes 1, and the text names 1.
		Assert.Equal("等级 1 完成!", gm.levelCompletedText.text);
		Assert.True(gm.endCinematic.activeSelf);
		Assert.False(gm.tapToContinueUI.activeSelf);
		FrameLoop.RunSeconds(1);
		Assert.True(gm.tapToContinueUI.activeSelf);

		// TapToContinue starts the fade; 0.6 s later a new scene runs with the score 40 kept and
		// the HUD one level up, at 2.
		gm.TapToContinue();
		Assert.True(gm.fadeManager.enabled);
		FrameLoop.RunSeconds(0.6f);
		Assert.NotSame(gm, GameManager.instance);
		Assert.Equal("40", GameManager.instance.scoreUI.text);
		Assert.Equal("等级 2", GameManager.instance.levelUI_SimpleText.text);
	}

	[Fact]
	public void GameOverOffersOneReviveThenRestarts()
	{
		GameManager gm = Play.Launch();
		gm.GameOver();
		Assert.True(gm.revive_NoThanks_Parent.activeSelf);
		Assert.Equal("哎哟!", gm.ouchFeedback.GetComponent<Text>().text);
		Assert.False(gm.playerBall.GetComponent<SphereCollider>().enabled);

		gm.ClickReviveButton();
		Assert.False(gm.revive_NoThanks_Parent.activeSelf);
		Assert.True(gm.playerBall.GetComponent<SphereCollider>().enabled);
		Assert.True(gm.playerController.isMoving);
		Assert.False(gm.fadeManager.enabled);
		FrameLoop.RunSeconds(7);
		Assert.False(gm.tapToContinueUI.activeSelf);

		// A second GameOver in the same round gives no revive offer; the tap-to-continue prompt
		// shows on the next frame instead.
		gm.GameOver();
		Assert.False(gm.revive_NoThanks_Parent.activeSelf);
		FrameLoop.Step();
		Assert.True(gm.tapToContinueUI.activeSelf);
		gm.ClickNoThanks();
		Assert.False(gm.ouchFeedback.activeSelf);
		Assert.True(gm.fadeManager.enabled);
		FrameLoop.RunSeconds(0.6f);
		Assert.NotSame(gm, GameManager.instance);
		Assert.False(Play.Logged("VoodooSauce: interstitial closed"));

		gm = GameManager.instance;
		// At level 5, QuickRestart's reload is expected to log a closed interstitial, unlike the
		// level 0 reload above.
		gm.CheatUnlockLevel(5);
		gm.QuickRestart();
		FrameLoop.RunSeconds(0.6f);
		Assert.NotSame(gm, GameManager.instance);
		Assert.True(Play.Logged("VoodooSauce: interstitial closed"));

		gm = Play.Launch();
		gm.UpdateScore(150);
		gm.GameOver();
		gm.ClickNoThanks();
		FrameLoop.RunSeconds(0.6f);
		Assert.Equal(150, GameManager.highScore);

		// reviveSwitch 0, set before the load, turns the revive offer off even for a round's first
		// GameOver.
		Play.Launch(() => GGManager.reviveSwitch = 0).GameOver();
		Assert.False(GameManager.instance.revive_NoThanks_Parent.activeSelf);
	}

	[Fact]
	public void TheSaveLoadsOnTheNextRunAndEraseStartsOver()
	{
		GameManager gm = Play.Launch();
		gm.IncreaseCoins(70);
		gm.CheatUnlockLevel(3);
		GameManager.skinStates[2] = "available";
		GameManager.currentSkinIndex = 2;
		gm.Save();

		// Relaunch keeps the data folder Launch picked and nulls skinStates, so the coins, level
		// and skin checked below can only come back from the saved file.
		gm = Play.Relaunch();
		Assert.Equal(70, GameManager.coins);
		Assert.Equal("等级 4", gm.levelUI_SimpleText.text);
		Assert.Equal("available", GameManager.skinStates[2]);
		Assert.Equal(2, GameManager.currentSkinIndex);

		// Cheat_EraseProfile deletes the save and replaces the scene without any frame step, with
		// coins and level back at 0.
		gm.Cheat_EraseProfile();
		Assert.False(File.Exists(Play.SaveFile));
		Assert.NotSame(gm, GameManager.instance);
		Assert.Equal(0, GameManager.coins);
		Assert.Equal(0, GameManager.currentLevel);
	}

	[Fact]
	public void PauseSlowMotionAndTheirResets()
	{
		GameManager gm = Play.Launch();
		Play.Tap(KeyCode.P);
		Assert.Equal(0f, Time.timeScale);
		Play.Tap(KeyCode.P);
		Assert.Equal(1f, Time.timeScale);
		Play.Tap(KeyCode.S);
		Assert.Equal(0.1f, Time.timeScale);
		Play.Tap(KeyCode.S);
		Assert.Equal(1f, Time.timeScale);

		// Passing near the tail slows time to 0.2 and plays its sound on audiosource2. The
		// slowdown still holds after 0.6 s and is back to 1 by 1.1 s.
		gm.PassNearTail();
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Same(gm.sound_PassNearTail, gm.audiosource2.clip);
		FrameLoop.RunSeconds(0.6f);
		Assert.Equal(0.2f, Time.timeScale);
		FrameLoop.RunSeconds(0.5f);
		Assert.Equal(1f, Time.timeScale);

		// Cheat_SlowMotion adds its argument to the time scale, 1 + (-0.5) = 0.5, and the reset
		// puts 1 back.
		gm.Cheat_SlowMotion(-0.5f);
		Assert.Equal(0.5f, Time.timeScale);
		gm.Cheat_SlowMotion_Reset();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CheatsChangeLevelSkinsCameraAndUiAndCarryOverAReload()
	{
		GameManager gm = Play.Launch();
		// CheatUnlockLevel adds to currentLevel: 0 + 3 - 1 = 2, shown as 3, with the next-level
		// label at 4; clearing the level then stores 3.
		gm.CheatUnlockLevel(3);
		gm.CheatUnlockLevel(-1);
		Assert.Equal("等级 3", gm.levelUI_SimpleText.text);
		Assert.Equal("4", gm.levelUI_NxtLv_Text.text);
		gm.CheatClearCurrentLevel();
		Assert.Equal(3, GameManager.currentLevel);

		gm.ClickCheat_ToggleBG();
		gm.ClickCheat_ToggleFingerTracker();
		Assert.False(gm.cheatBGPlate.activeSelf);
		Assert.True(gm.cheatFingerTracker.activeSelf);
		gm.ClickCheat_HidePlayerCharacter();
		Assert.False(gm.playerBall.GetComponentInChildren<MeshRenderer>().enabled);
		Assert.True(gm.cheatHiddenPlayerRefPoint.activeSelf);
		Assert.Equal(0.001f, gm.playerBall.GetComponentInChildren<TrailRenderer>().widthMultiplier, 5);
		gm.Cheat_CamFixed();
		Assert.True(gm.cheatFixedCam_MoveControls.activeSelf);
		gm.playerBall.transform.position = new Vector3(30, 0, 30);
		FrameLoop.Step();
		Assert.Equal(new Vector3(50, 50, -10), gm.cam.transform.position);
		// Following the player puts the camera at the player plus (50, 50, -10): (30 + 50, 0 + 50,
		// 30 - 10) = (80, 50, 20).
		gm.Cheat_CamFollowPlayer();
		Assert.True(gm.camMover.GetFollowPlayerOnX());
		Assert.False(gm.camMover.GetFixedCam());
		FrameLoop.Step();
		Assert.Equal(new Vector3(80, 50, 20), gm.cam.transform.position);
		gm.playerBall.transform.position = Vector3.zero;
		FrameLoop.Step();
		gm.ClickCheat_ABTestDebug();
		Assert.True(Play.Logged("VoodooSauce: cohort debug menu"));

		gm.Cheat_MoveCamL();
		gm.CheatChangeZoom(10);
		gm.Cheat_HideTopUI(false);
		gm.Cheat_SetSnakeColorType("neon");
		gm.CreateCheatSettings();
		gm.Cheat_UnlockAllSkins();
		FrameLoop.Step();
		GameManager next = GameManager.instance;
		Assert.NotSame(gm, next);
		// The reloaded camera sits one unit left of (50, 50, -10) after Cheat_MoveCamL, and the
		// zoom of 10 raises the field of view from 60 to 70.
		Assert.Equal(new Vector3(49, 50, -10), next.cam.transform.position);
		Assert.Equal(70f, next.cam.fieldOfView);
		Assert.Equal("neon", next.playerController.GetSnakeColorType());
		Assert.False(next.scoreUI.gameObject.activeSelf);
		Assert.False(next.coinsUI.gameObject.activeSelf);

		// The FixedCam cohort starts the camera fixed.
		Play.Relaunch(() => VoodooSauce.playerCohort = "FixedCam");
		Assert.True(GameManager.instance.camMover.GetFixedCam());
		// Since Relaunch nulls skinStates, skin 99 being available comes from the save; relocking
		// turns it back to locked.
		Assert.Equal("available", GameManager.skinStates[99]);
		GameManager.instance.Cheat_RelockAllSkins();
		Assert.Equal("locked", GameManager.skinStates[99]);
	}

	[Fact]
	public void BoostModeTogglesTheFovAndTheZoomEffectsEndOnTheirValue()
	{
		GameManager gm = Play.Launch();
		gm.BoostMode();
		Assert.Equal(90f, gm.cam.fieldOfView);
		gm.BoostMode();
		Assert.Equal(60f, gm.cam.fieldOfView);

		// ZoomInEffect eases: after one frame the view is strictly between 60 and 70, and by 0.6 s
		// it lands on 70 exactly.
		gm.StartCoroutine(gm.ZoomInEffect(10));
		FrameLoop.Step();
		Assert.InRange(gm.cam.fieldOfView, 60.1f, 69.9f);
		FrameLoop.RunSeconds(0.6f);
		Assert.Equal(70f, gm.cam.fieldOfView);
		// ZoomOutEffect(-10) is at 60 as soon as StartCoroutine returns, before any frame runs,
		// unlike the eased zoom in.
		gm.StartCoroutine(gm.ZoomOutEffect(-10));
		Assert.Equal(60f, gm.cam.fieldOfView);
	}

	[Fact]
	public void EscapeAsksTheBridgeToExit()
	{
		Play.Launch();
		Play.Tap(KeyCode.Escape);
		Assert.True(Play.Logged("Android: org.roid.sharp.ILBridge.exit(com.unity3d.player.UnityPlayer.currentActivity)"));
		Assert.True(FrameLoop.hasQuit);
	}

	[Fact]
	public void UnreadableSaveFileIsIgnored()
	{
		// A truncated save is logged as unreadable, and play starts at the first level with skin 0
		// available. A file holding null also falls back to the start, with 0 coins.
		GameManager gm = Play.Launch(() => File.WriteAllText(Play.SaveFile, "{\"savedCurrentLevel\":"));
		Assert.True(Play.Logged("Player Data could not be read"));
		Assert.Equal("等级 1", gm.levelUI_SimpleText.text);
		Assert.Equal("available", GameManager.skinStates[0]);
		gm = Play.Launch(() => File.WriteAllText(Play.SaveFile, "null"));
		Assert.Equal("等级 1", gm.levelUI_SimpleText.text);
		Assert.Equal("0", gm.coinsUI.text);
	}

	[Fact]
	public void OuchTextsOpenUpWithTheLevel()
	{
		GameManager gm = Play.Launch();
		HashSet<string> texts = new HashSet<string>();
		// At level 0, all twenty game overs show the same ouch text; at level 200, thirty draws
		// are expected to show more than one.
		for (int i = 0; i < 20; i++)
		{
			gm.GameOver();
			texts.Add(gm.ouchFeedback.GetComponent<Text>().text);
		}
		Assert.Equal(new string[] { "哎哟!" }, texts);

		GameManager.currentLevel = 200;
		texts.Clear();
		for (int i = 0; i < 30; i++)
		{
			gm.GameOver();
			texts.Add(gm.ouchFeedback.GetComponent<Text>().text);
		}
		Assert.True(texts.Count > 1);
	}

	[Fact]
	public void LevelCompleteAdvancesTheLevelOnlyAtTheLastSublevel()
	{
		GameManager gm = Play.Launch();
		// With sublevels on, the first completion shows the clear text, keeps currentLevel at 0
		// and moves to sublevel 2, with icon 1 white and icon 2 grey.
		GameManager.subLevelSystem = true;
		gm.LevelComplete();
		FrameLoop.Run(70);
		Assert.Equal("清空!", gm.levelCompletedText.text);
		Assert.Equal(0, GameManager.currentLevel);
		Assert.Equal(2, GameManager.currentSubLevel);
		gm.RefreshLevelUI();
		Assert.Equal(Color.white, gm.subLevel_Icons[1].color);
		Assert.Equal(Color.grey, gm.subLevel_Icons[2].color);

		// Only completing sublevel 3 raises currentLevel to 1 and wraps currentSubLevel back to 1.
		GameManager.currentSubLevel = 3;
		gm.LevelComplete();
		FrameLoop.Run(70);
		Assert.Equal("等级 1 完成!", gm.levelCompletedText.text);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal(1, GameManager.currentSubLevel);
	}

	[Fact]
	public void CheatsKeepTheLevelAndTheTimeScaleInRange()
	{
		GameManager gm = Play.Launch();
		// CheatUnlockLevel keeps currentLevel within 0 to 1000. A change of -3 from 0 stays at 0
		// (shown as 1), and +5000 stops at 1000, shown as 1001 with the next-level label at 1002.
		gm.CheatUnlockLevel(-3);
		Assert.Equal("等级 1", gm.levelUI_SimpleText.text);
		gm.CheatUnlockLevel(5000);
		Assert.Equal(1000, GameManager.currentLevel);
		Assert.Equal("1002", gm.levelUI_NxtLv_Text.text);

		// Three steps of -0.5 from 1 would give -0.5, but the time scale stops at 0.
		gm.Cheat_SlowMotion(-0.5f);
		gm.Cheat_SlowMotion(-0.5f);
		gm.Cheat_SlowMotion(-0.5f);
		Assert.Equal(0f, Time.timeScale);
	}
}
