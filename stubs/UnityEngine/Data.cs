// Stand-in for the Unity engine's data services (UnityEngine.Resources, PlayerPrefs, Application,
// JsonUtility): text resources beside the program, preferences in a file, JSON over public fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(AppContext.BaseDirectory, "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform
		{
			// Fixed at Android in this stub, whatever the host runs on; Unity reports the platform
			// the player is actually running on.
			get { return RuntimePlatform.Android; }
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			FrameLoop.hasQuit = true;
		}
	}

	public static class Resources
	{
		// Reads Resources/<path>.txt beside the program as a TextAsset; null when there is none.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string storePath;

		static PlayerPrefs()
		{
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
		}

		// Read at first use, and again when the persistent data folder has changed.
		static Store Current
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (store == null || path != storePath)
				{
					storePath = path;
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				}
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Current.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Current.strings.Remove(key);
			Current.ints[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Current.strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Current.ints.Remove(key);
			Current.strings[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Current.ints.ContainsKey(key) || Current.strings.ContainsKey(key);
		}

		public static void Save()
		{
			if (store != null)
				File.WriteAllText(storePath, JsonSerializer.Serialize(store));
		}

		internal static void Forget()
		{
			store = null;
			storePath = null;
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// IncludeFields adds public fields, but System.Text.Json still writes and reads public
		/// properties here, which Unity's JsonUtility leaves out.
		/// </summary>
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		// Unreadable text throws ArgumentException, as Unity's does.
		public static T FromJson<T>(string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}
}
