/*
 * Builds scene 1 in code whenever FrameLoop loads build index 1. Build creates each top-level
 * object through Root, which records it in roots, and wires by hand the references the scripts
 * need. It then runs FillUnset over every root, so any public reference that is still null gets a
 * generated child, asset or empty collection. Only after that are the popups and panels that start
 * hidden deactivated, because several of them exist only once FillUnset has made them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 1, built in code where Unity would load it from the scene file: every object and
/// reference that the scene's scripts use, with blank sprites and empty clips.
/// </summary>
public static class SceneOne
{
	public const int buildIndex = 1;
	/// <summary>
	/// Top-level objects of the current build; Root adds to this list, and FillUnset walks it once
	/// the wiring is done.
	/// </summary>
	static List<GameObject> roots;

	public static void Register()
	{
		FrameLoop.RegisterScene(buildIndex, Build);
	}

	public static void Build()
	{
		// A fresh list for each build, so a reload of the scene fills only its own objects.
		roots = new List<GameObject>();

		// Camera under its mover
		GameObject camDummy = Root("CamDummy");
		Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
		cam.transform.SetParent(camDummy.transform);
		cam.transform.position = new Vector3(50, 50, -10);
		CamMover camMover = camDummy.AddComponent<CamMover>();
		camMover.cam = cam;

		// HUD and popups
		GUIManager gui = Root("GUI").AddComponent<GUIManager>();
		gui.videoCoinReward = 100;

		// The maze level's objects
		Playerball ball = Root("PlayerBall").AddComponent<Playerball>();
		// The collider starts off; PlayerController.ToggleCollision turns it on and off through
		// GetComponent on the ball.
		ball.gameObject.AddComponent<SphereCollider>().enabled = false;
		Child(ball.gameObject, "Mesh").AddComponent<MeshRenderer>();
		// The trail stays off until Playerball.EnableTrail, which finds it with
		// GetComponentInChildren.
		Child(ball.gameObject, "Trail").AddComponent<TrailRenderer>().enabled = false;
		PlayerController controller = Root("Snake").AddComponent<PlayerController>();
		controller.playerBall = ball;
		MazeBuilder maze = Root("Maze").AddComponent<MazeBuilder>();
		maze.playerSpawnPosition = new Vector3(50, 0, 50);
		ColorManager colors = Root("Colors").AddComponent<ColorManager>();
		colors.waypoints = new SpriteRenderer[] { Child(colors.gameObject, "Waypoint1").AddComponent<SpriteRenderer>(), Child(colors.gameObject, "Waypoint2").AddComponent<SpriteRenderer>() };
		FadeOutManager fade = Root("Fade").AddComponent<FadeOutManager>();
		fade.fadeImage = fade.gameObject.AddComponent<Image>();
		// Alpha 0 with the manager disabled: FadeOutManager raises the alpha every frame while it
		// is enabled, so enabling it starts the fade to black from clear.
		fade.fadeImage.color = new Color(0, 0, 0, 0);
		fade.enabled = false;
		GameObject noAdsCanvas = Root("NoAdsCanvas");
		noAdsCanvas.tag = "NoAdsCanvas";
		noAdsCanvas.AddComponent<Canvas>();

		// GameManager and what it holds
		GameManager gm = Root("GameManager").AddComponent<GameManager>();
		gm.guiManager = gui;
		gm.cam = cam;
		gm.camDummy = camDummy;
		gm.camMover = camMover;
		gm.playerBall = ball;
		gm.playerController = controller;
		gm.mazeBuilder = maze;
		gm.colorManager = colors;
		gm.fadeManager = fade;
		gm.sleekSettingsObj = new SleekRender.SleekRenderSettings { vignetteColor = new Color(0, 0, 0, 0.6f) };
		gm.playerMoveSpeedDefault = 20;
		gm.swipeSpeedBoost = 5;
		gm.comboNeededForShield = 10;
		gm.startLength = 50;
		gm.subLevel_Icons = new Image[] { Icon(gm, 1), Icon(gm, 2), Icon(gm, 3) };
		gm.ui_To_Disable_At_Start = new GameObject[] { Child(gm.gameObject, "MainMenu") };
		gm.revive_NoThanks_Parent = Child(gm.gameObject, "ReviveNoThanks");
		Label(gm.revive_NoThanks_Parent, "ReviveText", "REVIVE ?");
		Label(gm.revive_NoThanks_Parent, "NoThanksText", "NO THANKS");
		gm.tapToContinueUI = Child(gm.gameObject, "TapToContinue");
		Label(gm.tapToContinueUI, "Text", "TAP TO CONTINUE");
		gm.ouchFeedback = Label(gm.gameObject, "OuchFeedback", "").gameObject;
		gm.wowFeedback = Child(gm.gameObject, "WowFeedback");
		gm.wowFeedback.AddComponent<Animator>();
		GameObject confettiRain = Child(gm.gameObject, "ConfettiRain");
		gm.confettiRain = confettiRain.AddComponent<ParticleSystem>();
		// Disabled, since ConfettiMoveUp lifts its object every frame while it is enabled.
		confettiRain.AddComponent<ConfettiMoveUp>().enabled = false;
		gm.snakeHeadPrefab = SnakeHeadPrefab();
		gm.nameScript = Root("Names").AddComponent<nameScript>();
		gm.leaderboardManager = Root("Leaderboard").AddComponent<LeaderboardManager>();

		// The snake game's managers
		poolManager pool = Root("PoolManager").AddComponent<poolManager>();
		pool.bodyPart = SpritePrefab("BodyPart");
		pool.eatableObject = SpritePrefab("Eatable");
		pool.ejectedMass = SpritePrefab("EjectedMass");
		pool.virus = SpritePrefab("Virus");
		BuildSkinManager();
		Root("XpManager").AddComponent<XpManager>();
		ParticleManager particles = Root("ParticleManager").AddComponent<ParticleManager>();
		particles.particlePrefab = FrameLoop.Prefab("Particle");
		particles.particlePrefab.AddComponent<ParticleSystem>();
		Root("adController").AddComponent<adController>();
		Root("InappController").AddComponent<InappController>();
		Root("GameServices").AddComponent<GameServicesController>();
		Root("CollisionSystem").AddComponent<CollisionSystem>();
		MoveJoystick joystick = Root("MoveJoystick").AddComponent<MoveJoystick>();
		joystick.movementRange = 100;
		joystick.buttonBack = Child(joystick.gameObject, "Back").AddComponent<RectTransform>();
		joystick.buttonBack.position = new Vector3(150, 150, 0);
		joystick.buttonKnob = Child(joystick.gameObject, "Knob").AddComponent<RectTransform>();
		// The knob starts on the back's centre, which is the point Program presses and drags
		// relative to.
		joystick.buttonKnob.position = joystick.buttonBack.position;

		// Runs after all the explicit wiring, because Fill skips any field that is already set.
		foreach (GameObject root in roots)
			FillUnset(root);

		// What the scene file keeps hidden until the scripts show it
		foreach (GameObject hidden in new GameObject[] {
			gui.statisticsPopUp, gui.doubleXpPopUp, gui.earnedXpPopUp, gui.xpLevelReachedPopUp, gui.newSkinUnlocked,
			gui.coinBuyPanel, gui.videoButton, ball.gameObject, gm.revive_NoThanks_Parent, gm.tapToContinueUI,
			gm.ouchFeedback, gm.gameStarter, gm.endCinematic, gm.bonusStageUI, gm.respawnCD, gm.swipeAnimParent,
			gm.particleDust, gm.particleDust_Burst, gm.playerTrail_ForIntroAnim, gm.cheatsToDisplay,
			gm.cheatFingerTracker, gm.cheatHiddenPlayerRefPoint, gm.cheatFixedCam_MoveControls })
			hidden.SetActive(false);
	}

	static void BuildSkinManager()
	{
		SkinManager skins = Root("SkinManager").AddComponent<SkinManager>();
		skins.defaultSkin = MakeSkin("Default");
		skins.skins = new List<Skin> { MakeSkin("Premium1"), MakeSkin("Premium2"), MakeSkin("Premium3"), MakeSkin("Youtube") };
		// Index 3 is the Youtube skin, the only social reward among the four.
		skins.skins[3].isSocialReward = true;
		skins.skins[3].socialMedia = SocialMedias.youtube;
		skins.skinsVeteran = new List<Skin> { MakeSkin("Veteran1"), MakeSkin("Veteran2"), MakeSkin("Veteran3") };

		GameObject prefab = FrameLoop.Prefab("SkinGridItem");
		prefab.AddComponent<SkinGridItem>();
		// The prefab is not a root, so its SkinGridItem is filled here on its own.
		FillUnset(prefab);
		skins.skinGridPrefab = prefab;

		// The names that SkinManager.Chinesization looks up, two levels above the premium grid
		GameObject panel = Root("SkinPanel");
		Label(Child(panel, "PremiumSkinBtn"), "Text", "CLASSIC");
		Label(Child(panel, "VeteranSkinBtn"), "Text (1)", "VETERAN");
		Label(Child(panel, "top"), "Text", "SKINS");
		GameObject premiumScroll = Child(panel, "prSkinScroll");
		Label(Child(premiumScroll, "PremiumSkinBtn"), "Text", "CLASSIC");
		skins.premiumSkinGrid = Child(premiumScroll, "PremiumGrid").AddComponent<RectTransform>();
		GameObject veteranScroll = Child(panel, "vetSkinScroll");
		Label(Child(veteranScroll, "VeteranSkinBtn (1)"), "Text (1)", "VETERAN");
		skins.veteranSkinGrid = Child(veteranScroll, "VeteranGrid").AddComponent<RectTransform>();
	}

	// A head for Player.MyStart: its sprite, and the two horns as its first two children.
	static GameObject SnakeHeadPrefab()
	{
		GameObject head = FrameLoop.Prefab("SnakeHead");
		head.AddComponent<SpriteRenderer>();
		// Horns are added in this order, so Boynuz1 is child 0 and Boynuz2 is child 1.
		foreach (string horn in new string[] { "Boynuz1", "Boynuz2" })
		{
			GameObject child = Child(head, horn);
			child.AddComponent<Animation>();
			child.AddComponent<SpriteRenderer>();
		}
		return head;
	}

	static GameObject SpritePrefab(string name)
	{
		GameObject prefab = FrameLoop.Prefab(name);
		prefab.AddComponent<SpriteRenderer>();
		return prefab;
	}

	/// <summary>
	/// Each part gets its own blank sprite named for the skin and the part, e.g. "Premium1 head".
	/// </summary>
	static Skin MakeSkin(string name)
	{
		return new Skin
		{
			Kafa = new Sprite { name = name + " head" },
			Govde = new Sprite { name = name + " body" },
			Boynuz = new Sprite { name = name + " horn" },
			Kuyruk = new Sprite { name = name + " tail" }
		};
	}

	static Image Icon(GameManager gm, int index)
	{
		return Child(gm.gameObject, "SubLevelIcon" + index).AddComponent<Image>();
	}

	/// <summary>
	/// A top-level object is filled by FillUnset only if it was made through here.
	/// </summary>
	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// Children are not added to roots; FillUnset reaches them through their root's
	/// GetComponentsInChildren.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static Text Label(GameObject parent, string name, string text)
	{
		Text label = Child(parent, name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	// The builder fills what it left unset generically, as a saved scene leaves no reference empty:
	// a child named after the field holding what the field asks for, a blank sprite or empty clip,
	// an empty list.
	static void FillUnset(GameObject root)
	{
		// The true argument includes inactive objects, so a script under a hidden object is filled
		// as well.
		foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
			Fill(script);
	}

	static void Fill(MonoBehaviour script)
	{
		// Only public instance fields are examined; private fields stay as the script leaves them.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = field.FieldType;
			// A field that is already set is kept. Value-typed fields box to a non-null value and
			// are always skipped, so numbers and colours keep their defaults.
			if (field.GetValue(script) != null)
				continue;
			// A GameObject field gets an empty child named after the field; for example,
			// GUIManager.statisticsPopUp becomes a child "statisticsPopUp" under GUI.
			if (type == typeof(GameObject))
				field.SetValue(script, Child(script.gameObject, field.Name));
			else if (typeof(Component).IsAssignableFrom(type))
			{
				// For example, GUIManager.eatenMass is a Text, so a child "eatenMass" with a Text
				// component is made and stored in that field.
				Component c = Child(script.gameObject, field.Name).AddComponent(type);
				field.SetValue(script, c);
				// A MonoBehaviour added here sits on a new child that is not in the array
				// FillUnset took from GetComponentsInChildren, so it is filled right away by
				// recursion.
				if (c is MonoBehaviour added)
					Fill(added);
			}
			else if (type == typeof(Sprite) || type == typeof(AudioClip))
			{
				// Sprite and AudioClip are made blank with their parameterless constructor and
				// named after the field.
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				field.SetValue(script, asset);
			}
			else if (type.IsArray)
				field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				field.SetValue(script, Activator.CreateInstance(type));
		}
	}
}
