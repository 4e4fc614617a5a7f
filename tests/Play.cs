using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's and the game's static state: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program for a test as the example does: its own persistent-data folder, the engine
/// started over, scene 1 loaded through the example's builder and its start sequence run.
/// </summary>
static class Play
{
	public static StringWriter log;

	public static GameManager Launch(Action beforeLoad = null)
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "snake-tests", Guid.NewGuid().ToString("N")));
		return Relaunch(beforeLoad);
	}

	// The program started again on the same saved data (a new run of the app, or a new test's launch).
	public static GameManager Relaunch(Action beforeLoad = null)
	{
		PlayerPrefs.Save();
		FrameLoop.Reset();
		// What lives through scene loads lives only as long as the program.
		typeof(InappController).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(InappController).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameManager.skinStates = null;
		MoveJoystick.direction = Vector2.zero;
		log = new StringWriter();
		Console.SetOut(log);
		SceneOne.Register();
		if (beforeLoad != null)
			beforeLoad();
		SceneManager.LoadScene(SceneOne.buildIndex);
		FrameLoop.RunSeconds(0.5f);
		return GameManager.instance;
	}

	public static PlayerControl StartRound(bool isDoubleMass = false)
	{
		GameManager.instance.StartGame(isDoubleMass);
		return (PlayerControl)GameManager.instance.allPlayers[0];
	}

	public static void Tap(KeyCode key)
	{
		FrameLoop.PressKey(key);
		FrameLoop.Step();
		FrameLoop.ReleaseKey(key);
		FrameLoop.Step();
	}

	// A touch on the joystick, offset from its centre, then a drag to the same place.
	public static void Drag(float x, float y)
	{
		MoveJoystick joystick = GameObject.Find("MoveJoystick").GetComponent<MoveJoystick>();
		PointerEventData touch = new PointerEventData { position = (Vector2)joystick.buttonBack.position + new Vector2(x, y) };
		joystick.OnPointerDown(touch);
		joystick.OnDrag(touch);
	}

	public static bool Logged(string text)
	{
		return log.ToString().Contains(text);
	}

	public static string SaveFile
	{
		get { return Path.Combine(Application.persistentDataPath, "playerInfo.dat"); }
	}
}
