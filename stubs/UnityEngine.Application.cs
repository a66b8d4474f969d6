// Stand-in for Unity's Application, RuntimePlatform and SystemLanguage (UnityEngine): platform facts set by UnityHost,
// data folders, and level loading through the scenes the host registered.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		static string dataPath;

		public static RuntimePlatform platform { get; internal set; }
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor; } }
		public static SystemLanguage systemLanguage { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; internal set; }
		internal static int loadedLevel;

		static Application() { Reset(); }

		/// <summary>Env var PERSISTENT_DATA_PATH, else LocalApplicationData/AirHockey, unless the host set one; created
		/// if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = dataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AirHockey");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// Always a StreamingAssets folder beside the running program, even while platform is
		/// Android, where Unity's path points inside the app package.
		/// </summary>
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		internal static void SetPersistentDataPath(string dir) { dataPath = dir; }

		/// <summary>
		/// Only sets a flag for the host to read; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { UnityHost.QuitRequested = true; }
		/// <summary>
		/// Only records the URL; Unity opens it with the system's default handler.
		/// </summary>
		public static void OpenURL(string url) { UnityHost.LastOpenedURL = url; }

		/// <summary>Loads the level at the end of the current frame.</summary>
		public static void LoadLevel(int index)
		{
			if (!UnityHost.HasScene(index)) { Debug.LogError("Level " + index + " couldn't be loaded."); return; }
			UnityHost.RequestLevel(index);
		}

		public static void LoadLevel(string name) { LoadLevel(Index(name)); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			int index = Index(name);
			if (!UnityHost.HasScene(index))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded.");
				return new AsyncOperation { isDone = true, progress = 1f };
			}
			return UnityHost.RequestLevelAsync(index);
		}

		static int Index(string name)
		{
			int index = UnityHost.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' is not registered.");
			return index;
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
			runInBackground = false;
			loadedLevelName = string.Empty;
			loadedLevel = -1;
		}
	}
}
