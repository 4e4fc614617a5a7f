// Not Unity's API: the host's side of the engine stand-in. The host registers its scene builders,
// loads a scene through SceneManager, then runs frames one call at a time and presses keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class FrameLoop
	{
		static bool inFrame;
		static int pendingScene = -1;
		static List<Action> later = new List<Action>();

		// True once Application.Quit has ended the run; frames no longer run.
		public static bool hasQuit { get; internal set; }

		public static void RegisterScene(int buildIndex, Action build)
		{
			Scene.builders[buildIndex] = build;
		}

		// A prefab: an object kept out of the scene (no lifecycle calls, not found), for Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.transform.Detach();
			return prefab;
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.Release(key);
		}

		// One frame: Start for new scripts, Update, due Invokes, coroutines, then a requested scene load.
		public static void Step()
		{
			if (hasQuit)
				return;
			inFrame = true;
			try
			{
				Time.Advance();
				Input.NextFrame();
				Action[] due = later.ToArray();
				later.Clear();
				foreach (Action a in due)
					a();
				List<MonoBehaviour> live = new List<MonoBehaviour>();
				foreach (GameObject root in Scene.roots.ToArray())
					Scene.CollectLive(root, live);
				foreach (MonoBehaviour m in live)
				{
					if (!m.started && Scene.IsLive(m))
					{
						m.started = true;
						Scene.Call(m, "Start");
					}
				}
				foreach (MonoBehaviour m in live)
				{
					if (m.started && Scene.IsLive(m))
						Scene.Call(m, "Update");
				}
				Scene.RunInvokes();
				Scene.RunCoroutines();
			}
			finally
			{
				inFrame = false;
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				Scene.Load(index, false);
			}
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !hasQuit; i++)
				Step();
		}

		// Runs frames for that many seconds of unscaled time.
		public static void RunSeconds(float seconds)
		{
			Run(Mathf.CeilToInt(seconds * 60f));
		}

		// A fresh start of the program: every object goes, time and input start over, saved
		// preferences are read again from the current persistent data folder.
		public static void Reset()
		{
			Scene.Load(-1, true);
			Scene.coroutines.Clear();
			Scene.invokes.Clear();
			later.Clear();
			pendingScene = -1;
			hasQuit = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Forget();
			AndroidJavaObject.Reset();
			Heyzap.HZIncentivizedAd.Reset();
			Purchasing.StoreStandIn.Reset();
			VoodooSauce.playerCohort = null;
			GGManager.reviveSwitch = 1;
		}

		internal static void LoadScene(int buildIndex)
		{
			if (inFrame)
				pendingScene = buildIndex;
			else
				Scene.Load(buildIndex, false);
		}

		// Runs the action at the start of the next frame (what a device answers later).
		internal static void Later(Action action)
		{
			later.Add(action);
		}
	}

	public static class Time
	{
		const float frameTime = 1f / 60f;
		public static float timeScale = 1f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frameTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None,
		C,
		H,
		P,
		Q,
		S,
		Escape
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		internal static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static void Release(KeyCode key)
		{
			released.Add(key);
		}

		internal static void NextFrame()
		{
			down = pressed;
			up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pressed.Clear();
			released.Clear();
			down.Clear();
			up.Clear();
		}
	}
}
