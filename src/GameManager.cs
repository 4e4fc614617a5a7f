/*
 * Runs one play session of the snake game in the current scene and holds the state that later
 * scenes reuse. Awake resets the static fields, reads the JSON save, picks up score and sublevel
 * from a ScoreKeeper object and camera settings from a CheatSettings object, then applies the A/B
 * cohort flags. Start prepares the UI and the start trigger. StartGame spawns the snake roster and
 * sets the state to InGame, and from then on Update ticks every Player and the leaderboard until
 * allPlayers[0] dies. A round ends through LevelComplete (when the pellet count runs out) or
 * through GameOver. Both paths save, then fade, may show an interstitial, and call Restart, which
 * reloads scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System;
using System.IO;
using MoreMountains.NiceVibrations;
using GameAnalyticsSDK;
using System.Linq;
using UnityEngine.EventSystems;

/// <summary>
/// Scene controller reached through the static instance; most public methods are UI button or cheat
/// handlers, and the static fields keep their values across scene reloads unless Awake overwrites
/// them.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Awake sets this, so after each scene reload it points at the new scene's manager.
	/// </summary>
	public static GameManager instance;
	public GUIManager guiManager;
	/// <summary>
	/// StartGame rebuilds this list with the human snake (PlayerControl) at index 0, and Update
	/// relies on index 0 being the player.
	/// </summary>
	public List<Player> allPlayers = new List<Player>();
	public GameState gameState = GameState.MainMenu;
	// Bots in a round; LeaderboardManager's top five needs at least 4 of them.
	public static int enemyCount = 9;
	public GameObject snakeHeadPrefab;
	/// <summary>
	/// The player gets this length, or twice it with isDoubleMass; bots get
	/// Random.Range(startLength, startLength * 2) with the integer maximum excluded, so 50 gives
	/// bots 50 to 99.
	/// </summary>
	public int startLength = 50;
	public nameScript nameScript;
	public LeaderboardManager leaderboardManager;

	public Playerball playerBall;
	public PlayerController playerController;
	public GameObject swipeInputReceiver;
	public SleekRender.SleekRenderSettings sleekSettingsObj;
	public MazeBuilder mazeBuilder;
	public GameObject gameStarter;

	/// <summary>
	/// The IncreaseSnakeSpeed cohort raises this by 15 in Awake before it reaches the controller;
	/// SpeedUp later resets the speed to this raised value.
	/// </summary>
	public float playerMoveSpeedDefault;
	public float swipeSpeedBoost;
	public float fovIncreaseWhenSpeedUp;
	/// <summary>
	/// This is the float divisor of the combo gauge, so pelletCombo 3 with a value of 10 fills the
	/// gauge to 0.3.
	/// </summary>
	public float comboNeededForShield;
	public float shieldDuration;
	public float shieldFadeDur;
	public float enemyRespawnDuration;
	public Text levelCompletedText;
	public GameObject congratulationText_Parent;
	public Text congratulationText;
	public Text coinsUI;
	public Text shopCoinsUI;
	public Text scoreUI;
	public Text highScoreUI;

	public static int currentLevel;
	public static int coins;
	public static bool hapticsDisabled;
	public Text levelUI_SimpleText;
	public GameObject levelUI_progressDots;
	public Text levelUI_CurLv_Text;
	public Text levelUI_NxtLv_Text;
	public Image[] subLevel_Icons;
	
	public GameObject quickRestartButton;
	public GameObject endLevelRestartButton;
	public GameObject swipeAnimParent;
	public GameObject revive_NoThanks_Parent;

	public GameObject respawnCD;
	public Text respawnCDText;


	public GameObject ouchFeedback;
	/// <summary>
	/// Awake sets this to 1 on every scene load and Revive lowers it, so GameOver offers a revive
	/// only once per loaded scene.
	/// </summary>
	private int continuesLeft;


	public static bool shieldOn;
	/// <summary>
	/// Awake sets this to 6; when a revive is offered, GameOver waits this many seconds before
	/// showing tap-to-continue.
	/// </summary>
	public static float reviveCD_Duration;
	public static bool gameOver; 
	public static int score;
	public static int highScore;
	public static int activeColorIndex;


	public ColorManager colorManager;
	public Camera cam;
	public GameObject camDummy;
	public RectTransform[] ui_to_MoveUp_OnIpad;


	public GameObject cheatsToDisplay;
	public GameObject cheatBGPlate;
	public GameObject cheatFingerTracker;
	public GameObject cheatShadowProj;
	public GameObject cheatHiddenPlayerRefPoint;

	public GameObject cheatFixedCam_MoveControls;


	private bool hapticsSupported;

	public GameObject endGameMessagePage1;
	public GameObject endCinematic;
	public ParticleSystem confettiRain;
	public ParticleSystem confettiExplosion;
	public ParticleSystem confettiExplo_Big;
	public ParticleSystem confettiFail_L;
	public ParticleSystem confettiFail_R;

	/// <summary>
	/// Only PassCheckpoint raises this, and Awake sets it back to 0 on each load.
	/// </summary>
	private int currentCheckpointIndex;
	public GameObject ballRespawnParticle;

	public FadeOutManager fadeManager;

	/// <summary>
	/// Start sets this once it shows the cross promo, and HideCP asks the SDK to hide it only while
	/// this is true.
	/// </summary>
	private bool isShowingCP;

	//Skin system
	public static string[] skinStates; //can be locked/available
	public static int currentSkinIndex;
	/// <summary>
	/// Awake sets this to 100; the skin unlock and relock cheats loop over indices 1 to 99 and
	/// leave index 0 unchanged.
	/// </summary>
	private int skinMaxNumber;

	//A/B TEST -----
	public GameObject[] ui_To_Disable_At_Start;
	/// <summary>
	/// Awake sets this to "continue" when a ScoreKeeper object is found and to "normal" otherwise.
	/// </summary>
	public static string currentGameMode;

	/// <summary>
	/// Start always assigns this, using a placeholder Canvas when no object has the NoAdsCanvas
	/// tag.
	/// </summary>
	private Canvas noAdsCanvas;
	

	#region A-B TEST
	/// <summary>
	/// Start captures this before any zoom runs; BoostMode compares the live field of view against
	/// it.
	/// </summary>
	public static float camDefaultFov;

	public GameObject comboGaugeParent;
	public Image comboGaugeFilling;
	/// <summary>
	/// AnimateComboGauge reads this every frame; Awake and SpeedUp reset it to 0.
	/// </summary>
	public static int pelletCombo;
	public static int enemyCombo;
	private float shieldRemainTime;
	public CamMover camMover;

	private bool shieldIsTurningOff;
	public GameObject wowFeedback;
	private Animator wowFeedbackAnimator;
	/// <summary>
	/// This is the carry-over object found in Awake; StartGame destroys it once a round begins.
	/// </summary>
	private GameObject scoreKeeper;

	//Sound
	public AudioSource audiosource1;
	public AudioSource audiosource2;
	public AudioSource audiosource3;
	public AudioClip sound_BallExpl;
	public AudioClip sound_Click;
	public AudioClip sound_PassNearTail;
	public AudioClip sound_EndMap;
	public AudioClip sound_ShieldOn;
	public AudioClip sound_ShieldOff;
	private Color vignetteDefaultColor;

	/// <summary>
	/// SetTotalPellets sets this count and DecrementTotalPellets counts it down to the level end.
	/// </summary>
	private int totalPellets;
	public GameObject exitPole;
	public GameObject exitPoleRefPos;
	public GameObject playerTrail_ForIntroAnim;

	public GameObject particleDust;
	public GameObject particleDust_Burst;

	/// <summary>
	/// This runs from 1 to subLevelsPerLevel; CreateScoreKeeper advances it and wraps it back to 1.
	/// </summary>
	public static int currentSubLevel;
	public static bool subLevelSystem;
	public static int subLevelsPerLevel;

	public static bool isUsingBGArt;

	public static bool usingStrongHaptics;
	public static bool noAdsBeforeLv5;
	public static bool changeColorEveryLevel;
	public static bool moreLevelPatterns;
	public static bool isUsingFixedCam;
	public static bool usingSpecialLevels;
	#endregion --------------

	public GameObject tapToContinueUI;
	public Image settingButtonImage;

	/// <summary>
	/// Start builds this zero-padded ID, and the analytics progression events for this level use
	/// it.
	/// </summary>
	string levelID;

	public GameObject bonusStageUI;

	// END OF VARIABLES ------------------------------------------------------------------------------






	void Awake()
	{
		instance = this;
		GGManager.getwudian();

		Time.timeScale = 1; //reset timescale in case it was changed beforehand
		
		
		// These are fresh-profile defaults; Load replaces them only when the save file exists and
		// parses.
		highScore = 0;
		gameOver = false;
		currentLevel = 0;
		coins = 0;
		skinMaxNumber = 100; //Max number of skins in the game
		currentSkinIndex = 0;

		// Because this is set to true, the haptic check further down keeps whatever
		// hapticsDisabled value Load read.
		hapticsSupported = true;

		//LOADING AN EVENTUAL SAVE FILE
		Load();
		Debug.Log("LOADED FILE - Level is: " + currentLevel);
		Debug.Log("HAPTIC DISABLED = " + hapticsDisabled);

		pelletCombo = 0;
		enemyCombo = 0;
		swipeInputReceiver.SetActive(false);
		// This is set after Load; RefreshLevelUI, LevelComplete and CreateScoreKeeper all read it.
		subLevelsPerLevel = 3;

		
		//skin class
		if (skinStates == null){
			// This runs only while skinStates is still null, meaning no save supplied it and no
			// earlier scene built it; skin 0 starts available and skins 1 to 99 start locked.
			skinStates = new string[skinMaxNumber];
			skinStates[0] = "available";
			for (int i = 1; i < skinMaxNumber; i++)
			{
				skinStates[i] = "locked";
			}
		}



		// A ScoreKeeper made by CreateScoreKeeper in the previous scene carries score and sublevel
		// forward; without one the run starts at sublevel 1 with score 0.
		scoreKeeper = GameObject.FindGameObjectWithTag("ScoreKeeper");
		//---
		if (scoreKeeper != null) {

			currentGameMode = "continue";
			currentSubLevel = scoreKeeper.GetComponent<ScoreKeeper>().GetSublevel();
			score = scoreKeeper.GetComponent<ScoreKeeper>().GetScore(); //to (not) keep score while restarting

			Debug.Log("TALDALIN - Current SubLevel = " + currentSubLevel);
		}
		//---
		else {

			currentGameMode = "normal";
			currentSubLevel = 1;
			Debug.Log("TALDALIN - No Score Keeper object found - Current SubLevel = " + currentSubLevel);

			score = 0;
		}
		//---
		// --- Get CHEAT SETTINGS ---
		GameObject cheatSettings = GameObject.FindGameObjectWithTag("CheatSettings");
		// A CheatSettings object made by CreateCheatSettings brings back camera position,
		// rotation, field of view and snake color type from before the reload.
		if (cheatSettings != null) {

			//copy cam pos from previous cheat state
			CheatSettings cs = cheatSettings.GetComponent<CheatSettings>();
			camMover.SetCamPos(cs.GetCamPos());
			camMover.SetCamParentRot(cs.GetCamAxisRot());
			camMover.SetDefaultFov(cs.GetDefaultFov());

			playerController.SetSnakeColorType(cs.GetSnakeType());

			// CreateCheatSettings stores whether the score label was visible, and Cheat_HideTopUI
			// turns the top UI on when passed true, so its visibility carries across the reload.
			bool hidePelletAndScoreUI = cs.GetMustHideTopUI();
			Cheat_HideTopUI(hidePelletAndScoreUI);

		}
		//--- HAPTIC CHECK
		if (!hapticsDisabled && !hapticsSupported) {
			hapticsDisabled = true;
			Debug.Log("TALDALIN >> Haptics not supported >> setting to DISABLED = " + hapticsDisabled);
		}


		
		// The per-scene state below is reset on every load, including the single continue and the
		// shield.
		activeColorIndex = 0;
		reviveCD_Duration = 6f;
		currentCheckpointIndex = 0;
		levelCompletedText.text = "";
		endLevelRestartButton.SetActive(false);
		coinsUI.text = "" + coins;
		continuesLeft = 1;
		wowFeedbackAnimator = wowFeedback.GetComponent<Animator>();

		
		shieldOn = false;
		playerBall.SetTailBonusEnabled(true);
		
		// These are the defaults for all A/B flags; the cohort switch below sets at most one of
		// them, so subLevelSystem stays false here and the level UI and LevelComplete take their
		// non-sublevel paths.
		noAdsBeforeLv5 = true;
		changeColorEveryLevel = true;
		usingSpecialLevels = false;
		isUsingFixedCam = false;
		usingStrongHaptics = false;
		moreLevelPatterns = false;
		subLevelSystem = false;
		isUsingBGArt = false;


		colorManager.SetWaypointsColorMultiplier(.75f); //setting background

		// RefreshLevelUI reads subLevel_Icons[i - 1] for i from 1 to subLevelsPerLevel, so too few
		// icons would throw there while the sublevel UI is in use.
		if (subLevel_Icons.Length != subLevelsPerLevel) {
			Debug.LogError("ATTENTION - the number of sprites for sub levels doesnt match the number of sub levels");
		}

		// A/B TESTING------------------------------- 

		string cohortName = VoodooSauce.GetPlayerCohort ();
		// A cohort name that matches no case leaves every flag at its default, the same as the
		// control group.
		switch (cohortName) {

		case "IncludeSpecialLevels":
			Debug.Log ("A/B test >> player is in group IncludeSpecialLevels ");
			usingSpecialLevels = true;
			break;

		case "FixedCam":
			Debug.Log ("A/B test >> player is in group FixedCam ");
			isUsingFixedCam = true;
			break;

		case "StrongerHaptics":
			Debug.Log ("A/B test >> player is in group  StrongerHaptics");
			usingStrongHaptics = true;
			break;

		case "MoreLevelPatterns":
			Debug.Log ("A/B test >> player is in group  MoreLevelPatterns");
			moreLevelPatterns = true;
			break;

		case "IncreaseSnakeSpeed":
			Debug.Log ("A/B test >> player is in group  IncreaseSnakeSpeed");
			// This has to run before the SetMoveSpeed call below, which reads the field.
			playerMoveSpeedDefault = playerMoveSpeedDefault + 15f;
			break;

		default:
			Debug.Log ("A/B test >> player is not in a group or is in the control groups");
			break;
		
		}

		//-------

		playerController.SetMoveSpeed(playerMoveSpeedDefault);
		playerController.SetSwipeSpeedBoost(swipeSpeedBoost);

		//MASTER TEXT CHANGE - "TAP TO CONTINUE"
		tapToContinueUI.GetComponentsInChildren<Text>(true)[0].text = "点击继续";

	}
	

	void Start(){

		// The level number is padded to three digits: 7 gives "Level_007", 42 gives "Level_042"
		// and 123 gives "Level_123".
		if (currentLevel < 10) {
			levelID = "Level_00" + currentLevel;
		} else if (currentLevel < 100) {
			levelID = "Level_0" + currentLevel;
		} else {
			levelID = "Level_" + currentLevel;

		}

		if(MazeBuilder.isBonusStage) bonusStageUI.SetActive(true);

		//keeping for later
		camDefaultFov = cam.fieldOfView;
		//start score
		if (highScore > 100) {
			
			// The high score label appears only once the high score is above 100.
			highScoreUI.gameObject.SetActive (true);
			highScoreUI.text = ""+highScore;
		} else {
			highScoreUI.gameObject.SetActive (false);
		}
		

		Vector3 startPos = mazeBuilder.GetPlayerSpawnPosition();
		// The start trigger is placed on the maze's spawn point before it is activated.
		gameStarter.transform.position = startPos;
		gameStarter.SetActive(true);

		scoreUI.text = "" + score; //score can change from scorekeeper above

		congratulationText_Parent.SetActive(false);
		congratulationText.text = "";
		RefreshLevelUI(); //to refresh both UIs

	//SDK -------
		VoodooSauce.ShowCrossPromo (); //Cross promo by default at each game start (even after finish and restart)
		VoodooSauce.ShowGDPRBanner ();
		isShowingCP = true;


		// SETUP NO ADS CANVAS LINK ----------
		GameObject adsCanvasGO = GameObject.FindWithTag("NoAdsCanvas");
		// A placeholder canvas means noAdsCanvas is never null when StartGame disables it.
		if (adsCanvasGO == null) {
			adsCanvasGO = new GameObject(); //avoiding null with temporary object 
			adsCanvasGO.AddComponent<Canvas>();
		}
		noAdsCanvas = adsCanvasGO.GetComponent<Canvas>();
		
	// END OF SDK SECTION ----

		//VIGGNETTE ------
		sleekSettingsObj.vignetteBeginRadius = 1f;
		sleekSettingsObj.vignetteEnabled = false;
		vignetteDefaultColor = sleekSettingsObj.vignetteColor;
		vignetteDefaultColor.a = 1f;

		//BALLE ------
		playerBall.gameObject.SetActive(true);
		// With 0.3 the trail appears after 0.05 s and input plus the ball collider turn on at 0.3
		// s.
		StartCoroutine(DelayedStart(0.3f)); //For start sequence

		
	}

	void Update()
	{

		// The gauge is redrawn every frame, whatever the game state.
		AnimateComboGauge();

		//COMMANDS ---
		if (Input.GetKeyDown(KeyCode.P)) PauseGame();
		// The P, S and C keys are keyboard debug toggles for pause, slow motion and CheckSlomo.
		if (Input.GetKeyDown(KeyCode.S)) {
			SlomoGame();
			Debug.Log("SLOMO!");
		}
		if (Input.GetKeyDown(KeyCode.C)) CheckSlomo();

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			/////end game
			AndroidJavaClass block = new AndroidJavaClass("org.roid.sharp.ILBridge");
			block.CallStatic("exit", new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
		}

		//SNAKE ROUND ---
		if (gameState == GameState.InGame)
		{
			// Every snake moves first, and only then does the leaderboard update in the same
			// frame.
			foreach (Player snake in allPlayers) snake.MyUpdate();
			leaderboardManager.MyUpdate();

			// allPlayers[0] is the player: its death ends the round, once.
			if (allPlayers[0].isDead)
			{
				gameState = GameState.GameOver;
				// The player's maxScore is posted and XP is worked out once, because the state has
				// just left InGame.
				GameServicesController.PostScoreToLeaderboard(allPlayers[0].maxScore);
				XpManager.instance.CalculateXPtoAdd();
			}
		}
		
		




	}


	//--- START SEQUENCE -----
	public IEnumerator DelayedStart(float delay)
	{
		yield return new WaitForSeconds(0.05f); //to avoid bgm calculation issue		
		playerTrail_ForIntroAnim.SetActive(true);

		// With the 0.3 passed from Start this second wait is 0.25 s; a delay under 0.05 gives a
		// negative wait.
		yield return new WaitForSeconds(delay- 0.05f); //minus what was waited previously (fixing the issue)
		swipeInputReceiver.SetActive(true);
		swipeAnimParent.SetActive(true);
		playerBall.gameObject.GetComponent<SphereCollider>().enabled = true;

		particleDust.SetActive(true);
		particleDust_Burst.SetActive(true);

		// A heavy haptic marks the moment input opens, unless haptics are disabled.
		if (!hapticsDisabled) MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
	}

//PELLETS ---
	public void SetTotalPellets(int number)
	{
		totalPellets = number;
	}

	public int GetTotalPellets()
	{
		return totalPellets;
	}

	public void DecrementTotalPellets()
	{
		totalPellets--;
		// A count going from 1 to 0 ends the level; each further call while the count is at or
		// below zero calls LevelComplete again.
		if(totalPellets <= 0) LevelComplete();
	}

	//SCORE -----

	public void UpdateScore(int extraPoints)
	{
		// highScore follows score in memory only; Save writes it to disk.
		score += extraPoints;
		scoreUI.text = "" + score;
		StartCoroutine(BumpScore());
		if (score > highScore) {
			highScore = score;
		}
	}
//-----
	public void AnimateComboGauge()
	{
		// An int divided by a float gives a fraction, for example 4 / 8 = 0.5; fillAmount is
		// clamped to 0 to 1, so combos past the threshold show a full gauge.
		comboGaugeFilling.fillAmount = pelletCombo / comboNeededForShield;
	}

    /// <summary>
    /// isDoubleMass doubles only the player's starting length.
    /// </summary>
    public void StartGame(bool isDoubleMass = false)
    {
		foreach (GameObject uiElem in ui_To_Disable_At_Start)
		{
			uiElem.SetActive(false);
		}
		noAdsCanvas.enabled = false; //setting no_ads canvas to false (will show if buy no ads)

		// Adding zero repaints the label with the score carried over by the ScoreKeeper and plays
		// the bump.
		UpdateScore(0);
		playerBall.EnableTrail();

		Debug.Log("GAME MANAGER >> Start Game!");

		// This reports a progression start with the padded levelID from Start.
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, levelID);

		HideCP(); //hide cross promo at start

		VoodooSauce.OnGameStarted(); //VOODOO start

		if (scoreKeeper != null) Destroy(scoreKeeper); //to reset scorekeeper

		//take the last round's snakes off: parts back to the pool, heads gone
		foreach (Player old in allPlayers)
		{
			while (old.bodyParts.Count > 0) old.removeBodyPart(0);
			// Body parts are removed one by one from index 0 until none remain, then the head
			// GameObject is destroyed.
			Destroy(old.head.Transform.gameObject);
		}

		//spawn the player first, then the bots
		allPlayers.Clear();
		// The loop is inclusive, so it makes enemyCount + 1 snakes: with 9 that is the player plus
		// 9 bots.
		for (int i = 0; i <= enemyCount; i++)
		{
			// Only index 0 is a PlayerControl; every other index is a plain Player.
			Player snake = (i == 0) ? new PlayerControl() : new Player();
			GameObject headObj = Instantiate(snakeHeadPrefab);
			snake.head = new BodyPart();
			snake.head.Transform = headObj.transform;
			snake.head.Sprite = headObj.GetComponent<SpriteRenderer>();
			// The IsPlayer flag is passed so nameScript can choose a different name pool for the
			// player.
			snake.name = nameScript.getRandomName(snake.IsPlayer());

			int length = snake.IsPlayer() ? (isDoubleMass ? startLength * 2 : startLength) : UnityEngine.Random.Range(startLength, startLength * 2);
			snake.MyStart();
			// Each snake spawns at a random point in a 100 by 100 square on z = 0 with the length
			// chosen above, after the parameterless MyStart.
			snake.MyStart(new Vector3(UnityEngine.Random.Range(0f, 100f), UnityEngine.Random.Range(0f, 100f), 0), length);
			allPlayers.Add(snake);
		}
		// The state is set to InGame last, so Update starts ticking only once the whole roster
		// exists.
		XpManager.instance.ResetValuesForStart();
		gameState = GameState.InGame;
    }

	//--- SDK FUNCTIONS ----
	public void HideCP () {		
		

		// The SDK hide call is made only if Start showed the cross promo.
		if (isShowingCP)
		{			
			VoodooSauce.HideCrossPromo();
		}
				
	}





	/// <summary>
	/// currentLevel is stored from 0 and shown from 1. In sublevel mode, with currentSubLevel 2 of
	/// 3, icons 1 and 2 are white and icon 3 is grey.
	/// </summary>
	public void RefreshLevelUI()
	{
		//----
		if (subLevelSystem)
		{
			
			//inactivate old ui for level
			levelUI_SimpleText.gameObject.SetActive(false);
			//activate new ui for levels
			levelUI_progressDots.SetActive(true);
			levelUI_CurLv_Text.text = (currentLevel + 1).ToString();
			levelUI_NxtLv_Text.text = (currentLevel + 2).ToString();

			//set dots
			for(int i = 1; i <= subLevelsPerLevel; i++) 
			{
				if(i <= currentSubLevel) subLevel_Icons[i-1].color = Color.white;
				else subLevel_Icons[i-1].color = Color.grey;
			}

		}
		//-----
		else
		{
			levelUI_SimpleText.gameObject.SetActive(true);
			// The simple label shows currentLevel + 1, so a stored 0 is shown as 1.
			levelUI_SimpleText.text = "等级 "+ (currentLevel+1).ToString();
			levelUI_progressDots.SetActive(false);
		}
	}

	public void BoostMode()
	{
		// This toggles the field of view: 60 becomes 90, and any value other than exactly the
		// default goes back to the default, for example after a zoom effect.
		float currentFov = cam.fieldOfView;
		if (currentFov == camDefaultFov)
		{
			currentFov *= 1.5f;
		}
		else
		{
			currentFov = camDefaultFov;
		}
		cam.fieldOfView = currentFov;

	}

	public void PauseGame()
	{
		// Pressing pause toggles between a frozen game and normal speed; any speed above 0, slow
		// motion included, counts as running.
		if (Time.timeScale > 0)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}

	}

	public void SlomoGame()
	{
		
		// Only a near-normal speed (above 0.95) drops to 0.1; any slower speed snaps back to 1.
		if (Time.timeScale > 0.95f)
		{
			Time.timeScale = 0.1f;
		}
		else
		{
			Time.timeScale = 1f;
		}

	}

	public void CheckSlomo()
	{
        
	}

	public float ConvertTimerForSave(float valueInSeconds)
	{
		// The value is clamped to 0 to 180 seconds and floored: 200.7 gives 180, 12.9 gives 12 and
		// -3 gives 0.
		return Mathf.FloorToInt(Mathf.Clamp(valueInSeconds, 0, 180));
	}

	public void UnlockBG(int bgToUnlock)
	{

	}

	public void Click_QuitRevisitButton () {
		
		//DELETE SCOREKEEPER IF REVISIT
		GameObject keeper = GameObject.FindGameObjectWithTag("Revisit");
		// The Revisit-tagged object is destroyed before the reload, so the next scene does not
		// find it.
		if (keeper != null) Destroy(keeper); //to reset scorekeeper

		Restart();

	}

	public void SpeedUp()
	{
		Debug.Log("DOING SPEED UP - " + Time.time);

		// Clearing the combo empties the gauge on the next frame.
		pelletCombo = 0; // reset count

		playerController.SetMoveSpeed(playerMoveSpeedDefault);
	}

	public void PassNearTail()
	{
		Debug.Log("PASS NEAR TAIL - " + Time.time);
		StartCoroutine(SlomoEffect(.7f, 1.1f)); //larger returnvalueforslow will reach normal speed faster (1.1>2)!
		PlaySoundFromSource2(sound_PassNearTail, 1);
	}

	/// <summary>
	/// The score label shrinks from 1.35 towards 1 as progress goes 0, 0.15 and so on up to 0.9,
	/// which is seven frames; the last scale set is about 1.035.
	/// </summary>
	private IEnumerator BumpScore()
	{
		RectTransform rt = scoreUI.GetComponent<RectTransform>();
		float startScale = 1.35f;
		float targetScale = 1;
		float currentScale = startScale;
		float progress = 0;
		float step = .15f;
		while (progress < 1)
		{
			currentScale = Mathf.Lerp(startScale, targetScale, progress);
			rt.localScale = currentScale * Vector3.one;
			progress += step;
			yield return new WaitForEndOfFrame();
		}
	}

	//COINS -----
	public void IncreaseCoins(int amount)
	{
		// Coins change in memory and on both labels only; they reach disk on the next Save.
		coins += amount;
		shopCoinsUI.text = "" + coins;
		coinsUI.text = "" + coins;
		PlaySoundFromSource3(sound_PassNearTail, 1);

	}

	//SFX ------
	public void PassCheckpoint()
	{
		currentCheckpointIndex = currentCheckpointIndex + 1;
	}

	/// <summary>
	/// Each of the three sources replays one clip at a time, so sounds routed to different sources
	/// do not cut each other off.
	/// </summary>
	public void PlaySoundFromSource1(AudioClip clip, float pitch)
	{
		audiosource1.clip = clip;
		audiosource1.pitch = pitch;
		audiosource1.Play();
	}

	public void PlaySoundFromSource2(AudioClip clip, float pitch)
	{
		audiosource2.clip = clip;
		audiosource2.pitch = pitch;
		audiosource2.Play();
	}

	public void PlaySoundFromSource3(AudioClip clip, float pitch)
	{
		audiosource3.clip = clip;
		audiosource3.pitch = pitch;
		audiosource3.Play();
	}
	//-----------------------------------------

	public void GameOver()
	{
		Debug.Log("游戏结束");
		
		quickRestartButton.SetActive(false); //to avoid dbl tap

		PlaySoundFromSource3(sound_BallExpl, 1);

		playerController.OpenMouth();
		playerController.SetIsMoving(false);
		// Collision and input are turned off so the dead snake takes no further hits or swipes.
		playerController.ToggleCollision(false);
		swipeInputReceiver.SetActive(false);

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, levelID); //ANALYTICS EVENT - THAT LEVEL FAILED
		VoodooSauce.OnGameFinished(false, score); //VOODOO - FAIL

		//==============REVIVE CONDITION=====================

		if (continuesLeft > 0 && GGManager.wudian != 0) {

			// A revive is offered only while a continue is left and GGManager.wudian is not zero.
			revive_NoThanks_Parent.SetActive(true); //displaying the revive or no thanks

			// The coroutine is started by name so that StopCoroutine("RealGameOver") in
			// ClickNoThanks and ClickReviveButton can cancel it.
			StartCoroutine("RealGameOver", reviveCD_Duration); //second delay from there

		} else 
		{
			Debug.Log(Time.time + " - TALDALIN >>  ADS >> Not Showing Revive Button (no rwd ad is available, or player already used revive once");
			StartCoroutine("RealGameOver", 0f);
		}

		// The save keeps the high score and coins; currentLevel is unchanged on a failure.
		Save(); //save current progress (score will be saved)
	}

	public void ClickNoThanks()
	{
		Debug.Log(Time.time + " -点击不了按钮");
		// Stopping it here keeps the tap-to-continue prompt from appearing on top of the fade.
		StopCoroutine("RealGameOver"); //stopping to avoid other calls if player did not click earlier
		revive_NoThanks_Parent.SetActive(false);
		ouchFeedback.SetActive(false);
		StartCoroutine(FadeToBlack()); //then showing the ads and going back to lvl1
	}

	public IEnumerator RealGameOver(float delay)
	{
		string randomText = GenerateRandomOuchText ();
		// The text comes from GenerateRandomOuchText, whose choices grow with the level.
		ouchFeedback.GetComponent<Text>().text = randomText;
		ouchFeedback.SetActive(true);

		confettiFail_L.Play();
		confettiFail_R.Play();
		yield return new WaitForSeconds(delay);

		// Tapping this prompt leads to TapToContinue after both a failure and a completed level.
		tapToContinueUI.SetActive(true); //activating "tap to continue"
	}

	//manages player click to restart
	public void TapToContinue()
	{
		// After a completed level the ScoreKeeper made by LevelComplete makes the reloaded scene
		// continue from the next sublevel.
		StartCoroutine(FadeToBlack()); //then showing the ads and going back to lvl1
	}

	public void ClickReviveButton()
	{
		GGManager.Log (Time.time + " - 点击看视频复活按钮");
		revive_NoThanks_Parent.SetActive(false);
		// The pending game-over prompt is cancelled before the rewarded video starts;
		// DecideToReviveOrNot is the callback.
		StopCoroutine("RealGameOver");
		ouchFeedback.SetActive(false);

		
		//VIDEO ------
		VoodooSauce.ShowRewardedVideo (DecideToReviveOrNot);

	}
	
	public void DecideToReviveOrNot(bool completed)
	{
		
		Debug.Log("TALDALIN >> ADS >>Rewarded video callback >> Rewarded Video was completed = " + completed);

		Debug.Log("TALDALIN >> Temporary hack - enforcing Revive no matter what");

		// Only a completed video revives the player; otherwise the same fade-and-restart path as a
		// refusal runs.
		if (completed)
		{ 
			
			Debug.Log("CALLBACK >> Rewarded Video was indeed completed => "+ completed);
			Revive();
		}

		else
		{
			Debug.Log("CALLBACK >> Rewarded Video was NOT completed => "+ completed);
			StartCoroutine(FadeToBlack());
		}     
	}

	public void Revive()
	{
		// This restores normal speed in case a slow-motion effect was still running.
		Time.timeScale = 1;

		Debug.Log(Time.time + " TALDALIN >> Reviving Player");

		//restart snake and BG/Pellet
		confettiFail_L.gameObject.SetActive(false);
		confettiFail_R.gameObject.SetActive(false);

		// Disabling the fade manager cancels a fade that may have started, and the camera follow
		// is turned back on.
		fadeManager.enabled = false;
		camDummy.GetComponent<CamMover>().enabled = true;

		playerBall.gameObject.SetActive(true);
		playerController.ToggleCollision(true);
		playerController.RestoreSnakeAtPreviousState(); //this is to restore all segments after gameover

		playerController.CloseMouth();
		swipeInputReceiver.SetActive(true);

		quickRestartButton.SetActive(true);

		//"-1" so only once can be revived at same game. We can remove this for more revivals
		continuesLeft -= 1; 

		
	}

	/// <summary>
	/// The countdown text stays up for two waits of delay each, so 2 × delay in total.
	/// </summary>
	public IEnumerator RespawnCountdown(float delay)
	{
		respawnCD.SetActive(true);
		respawnCDText.text = "REWINDED!";
		yield return new WaitForSeconds(delay);

		respawnCDText.text = "GO!";
		ballRespawnParticle.SetActive(false);

		
		yield return new WaitForSeconds(delay);
		respawnCDText.text = "";
		respawnCD.SetActive(false);

	}

	public IEnumerator FadeToBlack()
	{
		if (!fadeManager.enabled) fadeManager.enabled = true;
		
		// From stored level 0 to 4 the scene reloads at once (Awake sets noAdsBeforeLv5 to true);
		// from level 5 on, Restart is handed to the interstitial as its completion callback.
		yield return new WaitForSeconds(.5f);

		//before the 5th level there is no interstitial
		if (noAdsBeforeLv5 && currentLevel < 5) {
			Restart();
		}
		else {
		//SHOW INTERSTITIAL
			VoodooSauce.ShowInterstitial(Restart);
		}
		
	}

	public void Restart()
	{
		Debug.Log("TALDALIN >> Restart");
		// Scene build index 1 is reloaded, so every instance field is rebuilt and only static
		// fields and carry-over objects remain.
		SceneManager.LoadScene(1);
	}

	public void LevelComplete()
	{

		Debug.Log(Time.time + " - TALDALIN >> GAME MANAGER >> LEVEL COMPLETE");

		// Movement and input stop before the end sequence begins.
		playerController.SetIsMoving(false);
		swipeInputReceiver.SetActive(false);
		playerController.CloseMouth();
		
		levelUI_SimpleText.gameObject.SetActive(false);
		quickRestartButton.SetActive(false);

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, levelID); //ANALYTICS EVENT - THAT LEVEL COMPLETE

		if (!hapticsDisabled) MMVibrationManager.Haptic(HapticTypes.Success);

		//keeping track of level/sublevels
		bool isSendingNextLevelAnalytics = false;
		string sL_Success_Message =""; //for success text
		// In sublevel mode the level advances only on the last sublevel. Finishing displayed level
		// 4 (stored 3) on sublevel 3 of 3 stores 4, and the message shows 4.
		if (subLevelSystem) //if sub level sytem activated
		{

			if (currentSubLevel == subLevelsPerLevel)
			{
				currentLevel += 1;
				sL_Success_Message = "等级 "+ (currentLevel) + " 完成!";
				isSendingNextLevelAnalytics = true;
			}
			else
			{
				 sL_Success_Message = "清空!";
				isSendingNextLevelAnalytics = false;
			}

		}
		else //if no subLevelSystem
		{
			// Without sublevels every completion advances the level, and the flag stays false on
			// this path, so big confetti appears only after a level's last sublevel.
			currentLevel += 1;
			sL_Success_Message = "等级 " + (currentLevel) + " 完成!";
			if(currentLevel>9) isSendingNextLevelAnalytics = false;
		}
		
		// The new level is saved first; CreateScoreKeeper then carries the score and the advanced
		// sublevel into the next scene.
		Save();
		CreateScoreKeeper();

		StartCoroutine(SimpleEndSequence(sL_Success_Message, isSendingNextLevelAnalytics));

		Debug.Log("LEVEL COMPLETE - Current Level = " + currentLevel);

		VoodooSauce.OnGameFinished(true, score); //VOODOO - SUCCESS
	}



	public IEnumerator SimpleEndSequence(string message, bool bigConfetti)
	{
		//--- PARAMETERS ---
		float poleDescentSpeed = 1.5f;
		float secondDelay = 1f;

	// Confetti Explo -------
		//basic confetti
		Vector3 confePos1 = playerBall.transform.position + new Vector3(0, -5f, 0);
		// The confetti burst is created 5 units below the ball, using the big prefab when
		// bigConfetti is true.
		Quaternion confeRot1 = confettiExplosion.transform.rotation;
		ParticleSystem confeEffect;
		if (bigConfetti) {			
			confeEffect = Instantiate(confettiExplo_Big, confePos1, confeRot1);
		}else {
			confeEffect = Instantiate(confettiExplosion, confePos1, confeRot1);
		}
		confeEffect.Play();

		//sound
		PlaySoundFromSource3(sound_EndMap, 1);


		//Pole descent
		exitPole.transform.position = exitPoleRefPos.transform.position + new Vector3(0, 100, 0);
		// The pole starts 100 units above its resting point and moves 1.5 per frame, which takes
		// about 67 frames before the loop ends on arrival.
		while (exitPole.transform.position != exitPoleRefPos.transform.position) {			
			exitPole.transform.position = Vector3.MoveTowards(exitPole.transform.position, exitPoleRefPos.transform.position, poleDescentSpeed);
			yield return new WaitForEndOfFrame();
		}

	// Confetti Rain ------------
		Vector3 confePos2 = playerBall.transform.position + new Vector3(0, 150f, 0);
		Quaternion confeRot2 = confettiRain.transform.rotation;
		ParticleSystem confeRain = Instantiate(confettiRain, confePos2, confeRot2);
		confeRain.Play();
		// Enabling ConfettiMoveUp on the new rain instance starts its movement.
		confeRain.gameObject.GetComponent<ConfettiMoveUp>().enabled = true; //trigger the script that will make it go up
		

	// Display informational text ----
		levelCompletedText.text = message;
		endCinematic.SetActive(true);


		// The end animation runs as a coroutine started on the player controller.
		playerController.StartCoroutine(playerController.PlayEndMapAnimation());


		//snake funs anim, ends on its own
		yield return new WaitForSeconds(secondDelay);
		// The prompt appears 1 s after the pole has landed.
		tapToContinueUI.SetActive(true); //activating "tap to continue"

	}

	private string GenerateRandomOuchText () {
		string newText = "";
		// The number of choices grows with the level: level 0 gives 1 (case 0 only), level 15
		// gives ceil(1.5) + 1 = 3, and from level 100 the clamp holds it at 11. Random.Range
		// leaves out that maximum.
		int rnd = Mathf.CeilToInt (currentLevel * 0.1f) + 1;
		
		rnd = Mathf.Clamp (rnd, 0, 11);
		
		int r = UnityEngine.Random.Range (0, rnd);
		switch (r) {
		case 0:
			newText = "哎哟!";
			break;
		case 1:
			newText = "啊哦!";
			break;
		case 2:
			newText = "再试一次!";
			break;
		case 3:
			newText = "蒙了.";
			break;
		case 4:
			newText = "吃这个!";
			break;
		case 5:
			newText = "美味.";
			break;
		case 6:
			newText = "美味.";
			break;
		case 7:
			newText = "这是扭曲的.";
			break;
		case 8:
			newText = "好又耐嚼.";
			break;
		case 9:
			newText = "那是肿的吗?";
			break;
		case 10:
			newText = "狼吞虎咽.";
			break;
		default:
			newText = "不!";
			break;
		}

		return newText;
	}

	//------------

	//SCORE and SUBLEVELS ----
	public void CreateScoreKeeper()
	{
		//destroy object if there is one
		GameObject existingKeeper = GameObject.FindGameObjectWithTag("ScoreKeeper");
		// Any older keeper is destroyed, so at most one ScoreKeeper is found in the next scene's
		// Awake.
		if (existingKeeper != null) Destroy(existingKeeper); //to reset scorekeeper

		//create new one with current score
		GameObject keeper = new GameObject();
		// The component is added by type name, resolved through reflection.
		keeper.AddComponent(System.Type.GetType("ScoreKeeper"));
		keeper.gameObject.tag = "ScoreKeeper";
		keeper.GetComponent<ScoreKeeper>().SetScore(score);

		// With 3 sublevels the value cycles 1, 2, 3, 1; it advances whether or not the sublevel
		// system is on.
		if (currentSubLevel < subLevelsPerLevel) {
			currentSubLevel += 1;			
		} else {
			currentSubLevel = 1;
		}
		keeper.GetComponent<ScoreKeeper>().SetSublevel(currentSubLevel);
		Debug.Log("SCORE KEEPER object created - Score = " + score + " -- SubLevel = " + currentSubLevel);
	}

	public void CreateCheatSettings()
	{
		//destroy object if there is one
		GameObject existingKeeper = GameObject.FindGameObjectWithTag("CheatSettings");
		if (existingKeeper != null) Destroy(existingKeeper);

		//create new one with current settings
		GameObject keeper = new GameObject();
		// This snapshots camera position, rotation, default field of view, snake type and score
		// label visibility so that Awake can restore them after a reload.
		keeper.AddComponent(System.Type.GetType("CheatSettings"));
		keeper.gameObject.tag = "CheatSettings";
		keeper.GetComponent<CheatSettings>().SetCamPos(camMover.GetCamPos());
		keeper.GetComponent<CheatSettings>().SetCamAxisRot(camMover.GetCamParentRot());
		keeper.GetComponent<CheatSettings>().SetDefaultFov(camMover.GetDefaultFov());
		keeper.GetComponent<CheatSettings>().SetSnakeType(playerController.GetSnakeColorType());

		keeper.GetComponent<CheatSettings>().SetMustHideTopUI(scoreUI.isActiveAndEnabled);
		
		Debug.Log("CHEAT SETTING object created - SNAKE TYPE = " + playerController.GetSnakeColorType());
	}

	public void QuickRestart () {

		// A quick restart is reported to the SDK as a failed game before the fade.
		VoodooSauce.OnGameFinished(false, score); //VOODOO - FAIL

		StartCoroutine(FadeToBlack());

	}

	public void Save()
	{
		PlayerData data = new PlayerData();
		
		data.savedCurrentLevel = currentLevel;
		data.savedCoins = coins;
		// JsonUtility writes the array's contents, so every skin state goes into the file.
		data.savedSkinStates = skinStates;
		data.savedCurrentSkinIndex = currentSkinIndex;
		data.savedHapticsDisabled = hapticsDisabled;
		data.savedHighScore = highScore;

		File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));

		Debug.Log("Player Data Saved");
		
	}

	public void Load()
	{
		
		// If the file is missing, or it fails to parse with an ArgumentException, data stays null
		// and the defaults from Awake remain.
		if (File.Exists(Application.persistentDataPath + "/playerInfo.dat") )
		{
			PlayerData data = null;
			try
			{
				data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
			}
			catch (ArgumentException)
			{
				Debug.Log("Player Data could not be read");
			}

			if (data != null)
			{
				// Field-for-field copy of what Save wrote.
				currentLevel = data.savedCurrentLevel;
				coins = data.savedCoins;
				skinStates = data.savedSkinStates;
				currentSkinIndex = data.savedCurrentSkinIndex;
				hapticsDisabled = data.savedHapticsDisabled;
				highScore = data.savedHighScore;
			}
		}

		//master text change -----
		Text[] alltexts = revive_NoThanks_Parent.GetComponentsInChildren<Text>(true);
		// Only labels that exactly match the English texts are replaced, so calling this again
		// changes nothing.
		for (int i = 0; i < alltexts.Length; i++)
		{
			Debug.Log(" revive_NoThanks_Parent text -------------" + alltexts[i].text);
			if (alltexts[i].text == "REVIVE ?"){alltexts[i].text = "复活?";}
			else if (alltexts[i].text == "NO THANKS"){alltexts[i].text = "不了";}
		}

	}




	public void Cheat_EraseProfile()
	{

		if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
		{
			// After the reload no save file loads, so Awake falls back to its defaults; skinStates
			// keeps its in-memory contents because Awake rebuilds it only when null.
			File.Delete(Application.persistentDataPath + "/playerInfo.dat");
			Debug.Log("SAVE FILE WAS DELETED");
			SceneManager.LoadScene(1);
		}
		
	}

	public IEnumerator AutoTestAllMaps(float delay)
	{
		// After the delay this completes the current map, which saves and sets up the next one.
		yield return new WaitForSeconds(delay);

		Debug.Log("TESTING ALL MAPS >> Map: " + currentLevel);

		LevelComplete();
	}

	public void ClickCheatButton()
	{

	}

	public void ClickCloseCheatMenu(){
		cheatsToDisplay.SetActive(false);
	}

	public void ClickCheat_ABTestDebug()
	{
		VoodooSauce.ShowCohortDebugMenu ();
	}

	public void CheatUnlockLevel(int lvIncrement)
	{

		// The result is clamped to 0 to 1000 and shown on both labels; it is saved only by
		// CheatConfirmLevel or a later Save.
		currentLevel += lvIncrement;
		currentLevel = Mathf.Clamp(currentLevel, 0, 1000);
		levelUI_SimpleText.text = "等级 "+ (currentLevel+1).ToString();

		levelUI_CurLv_Text.text = (currentLevel + 1).ToString();
		levelUI_NxtLv_Text.text = (currentLevel + 2).ToString();
	}

	public void CheatClearCurrentLevel()
	{
		cheatsToDisplay.SetActive(false);
		LevelComplete();
	}

	public void Cheat_SetSnakeColorType(string type)
	{		
		playerController.SetSnakeColorType(type);
	}

	public void CheatConfirmLevel()
	{
		// The save is written before the reload so that Awake's Load picks up the cheat level.
		Save();
		SceneManager.LoadScene(1);
	}

	public void ClickCheat_ToggleBG()
	{
		bool status = cheatBGPlate.activeSelf;
		status = !status;
		cheatBGPlate.SetActive(status);
	}

	public void ClickCheat_ToggleFingerTracker()
	{
		bool fingerStatus = cheatFingerTracker.activeSelf;
		fingerStatus = !fingerStatus;
		cheatFingerTracker.SetActive(fingerStatus);
	}

	public void ClickCheat_HidePlayerCharacter()
	{
		MeshRenderer mesh = playerBall.gameObject.GetComponentInChildren<MeshRenderer>();
		TrailRenderer trail = playerBall.gameObject.GetComponentInChildren<TrailRenderer>();
		

		// The ball mesh, its trail and the shadow share one visibility, and the reference point
		// shows the opposite.
		bool status = mesh.enabled;
		status = !status;
		mesh.enabled = status;
		trail.enabled = status;
		cheatShadowProj.SetActive(status); //displaying the shadow
		cheatHiddenPlayerRefPoint.SetActive(!status);

		//small trail when hidden character > thin ball 
		if (mesh.enabled) {
			playerBall.HideTrailForCheatHidePlayer(2); 
		} else {
			playerBall.HideTrailForCheatHidePlayer(1000);
		}
	}

	public void Cheat_CamFollowPlayer()
	{
		bool status = camMover.GetFollowPlayerOnX();
		status = !status;
		camMover.SetFollowPlayerOnX(status);

		//disable fixed cam if on
		if (camMover.GetFixedCam()) {
			camMover.SetFixedCam(false); //turning off to avoid cam to come back fixedPos
		}
	}

	public void Cheat_CamFixed()
	{
		bool status = camMover.GetFixedCam();
		status = !status;
		camMover.SetFixedCam(status);
		cheatFixedCam_MoveControls.SetActive(status);

		//disable follow player if on
		if (camMover.GetFollowPlayerOnX()) {
			camMover.SetFollowPlayerOnX(false);
		}


	}

	public void Cheat_MoveCamL()
	{
		camMover.MoveCamManually(Vector3.left);
	}

	public void Cheat_MoveCamR()
	{
		camMover.MoveCamManually(Vector3.right);
	}
	public void Cheat_MoveCamU()
	{
		camMover.MoveCamManually(Vector3.forward);
	}
	public void Cheat_MoveCamD()
	{
		camMover.MoveCamManually(Vector3.back);
	}

	public void Cheat_ChangeZoomForFIxedCam(float value)
	{
		camMover.Cheat_ChangeCurrentFov(value);
	}

	public void CheatChangeZoom(float value)
	{
			// Field-of-view changes apply only to a perspective camera.
			if(!cam.orthographic) camMover.Cheat_ChangeDefaultFov(value);
	}

	public void Cheat_HideTopUI(bool status)
	{
		// Passing true shows the level, score and coin UI; the high score label and the settings
		// icon are hidden either way.
		levelUI_SimpleText.gameObject.SetActive(status);
		levelUI_progressDots.SetActive(status);
		scoreUI.gameObject.SetActive(status);
		highScoreUI.gameObject.SetActive(false);
		settingButtonImage.enabled = false;
		coinsUI.gameObject.SetActive(status);
	}

	public void Cheat_UnlockAllSkins()
	{
		//skin class
		for (int i = 1; i < skinMaxNumber; i++)
		{
			// Index 0 is left as it is, and Save plus a reload make the change persist and take
			// effect.
			skinStates[i] = "available";
		}

		Save();
		SceneManager.LoadScene(1);

	}

	public void Cheat_SlowMotion(float value)
	{
		// A step that would push the speed below zero is skipped: at 0.1, a value of -0.2 does
		// nothing.
		if (Time.timeScale + value >= 0) {
			Time.timeScale += value;
		}
		
	}

	public void Cheat_SlowMotion_Reset()
	{
			Time.timeScale = 1;		
		
	}

	public void Cheat_RelockAllSkins()
	{
		//skin class
		for (int i = 1; i < skinMaxNumber; i++)
		{
			skinStates[i] = "locked";
		}

		Save();
		SceneManager.LoadScene(1);

	}

	public IEnumerator SlomoEffect(float duration, float returnToNormalSpeed)
	{
		
		Time.timeScale = 0.2f;
		// The wait uses real time because at 0.2 speed a scaled 0.7 s wait would last 3.5 s.
		yield return new WaitForSecondsRealtime(duration);
		
		Debug.Log("CALLING SLOMO EFFECT - " + Time.time);

		// With 1.1 the speed grows 0.2 × 1.1^n and passes 1 after 17 frames; a factor of 1 or less
		// never leaves the loop.
		while (Time.timeScale < 1)
		{
			Time.timeScale = Time.timeScale * returnToNormalSpeed;
			yield return new WaitForEndOfFrame();
		}

		Time.timeScale = 1;
	}

	public IEnumerator ZoomInEffect(float zoomAddedValue)
	{
		float duration = .50f;
		float endZoomValue = cam.fieldOfView + zoomAddedValue;
		// The step is based on the current frame time: at 60 fps, 0.5 s is 30 frames, so adding 15
		// moves 0.5 per frame. The loop stops after 500 frames at most and then snaps to the end
		// value.
		float durationInNumberOfFrames = duration / Time.deltaTime;
		float zoomAtEachStep = zoomAddedValue / durationInNumberOfFrames;
		int loopCount = 0;

		while (cam.fieldOfView < endZoomValue)
		{
			cam.fieldOfView += zoomAtEachStep;
			yield return new WaitForEndOfFrame();
			if (++loopCount > 500) break; //safety
		}

		cam.fieldOfView = endZoomValue;
	}

	public IEnumerator ZoomOutEffect(float zoomAddedValue)
	{
		float duration = .50f;
		// The stepping is the same as in ZoomInEffect; with a negative zoomAddedValue the while
		// test fails at once and the field of view jumps straight to the end value.
		float endZoomValue = cam.fieldOfView + zoomAddedValue;
		float durationInNumberOfFrames = duration / Time.deltaTime;
		float zoomAtEachStep = zoomAddedValue / durationInNumberOfFrames;
		int loopCount = 0;

		while (cam.fieldOfView < endZoomValue)
		{
			cam.fieldOfView += zoomAtEachStep;
			yield return new WaitForEndOfFrame();
			if (++loopCount > 500) break; //safety
		}

		cam.fieldOfView = endZoomValue;
	}

	/// <summary>
	/// Save and Load use these field names as JSON keys, so renaming one stops older saves from
	/// filling that field.
	/// </summary>
	[Serializable]
	private class PlayerData
	{
		public int savedCurrentLevel;
		public int savedHighScore;
		public int savedCoins;
		public string[] savedSkinStates;
		public int savedCurrentSkinIndex;
		public bool savedHapticsDisabled;
	}
}
