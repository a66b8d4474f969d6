// Stand-in for Unity's PlayerPrefs (UnityEngine): int/float/string settings kept in playerprefs.json under
// Application.persistentDataPath, read on first use (or after the folder changes), written on every Set.
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static JObject prefs;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static JObject Prefs
		{
			get
			{
				string path = FilePath;
				if (prefs == null || loadedFrom != path)
				{
					loadedFrom = path;
					prefs = null;
					try { if (File.Exists(path)) prefs = JObject.Parse(File.ReadAllText(path)); }
					catch (System.Exception e) { Debug.LogError("PlayerPrefs: " + e.Message); }
					if (prefs == null) prefs = new JObject();
				}
				return prefs;
			}
		}

		static void Set(string key, JToken value)
		{
			Prefs[key] = value;
			// Every Set rewrites the file at once, while Unity holds changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(loadedFrom, prefs.ToString());
		}

		static JToken Get(string key, JTokenType type)
		{
			JToken t;
			return Prefs.TryGetValue(key, out t) && t.Type == type ? t : null;
		}

		public static bool HasKey(string key) { return Prefs[key] != null; }

		public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JToken t = Get(key, JTokenType.Integer);
			return t == null ? defaultValue : (int)t;
		}

		public static void SetFloat(string key, float value) { Set(key, new JValue((double)value)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JToken t = Get(key, JTokenType.Float);
			return t == null ? defaultValue : (float)t;
		}

		public static void SetString(string key, string value) { Set(key, new JValue(value ?? string.Empty)); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			JToken t = Get(key, JTokenType.String);
			return t == null ? defaultValue : (string)t;
		}

		/// <summary>Forgets the in-memory copy; the file is read again on next use.</summary>
		internal static void Unload() { prefs = null; loadedFrom = null; }
	}
}
