using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs on a fresh stand-in engine with a fresh game: the singletons and caches the
/// game keeps in statics are cleared, user data and settings go to a new folder, and the start
/// scene (StartFlag) runs as the first scene of the game does. Scenes are the example's layout.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "airhockey-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() : this(true) { }

	protected GameTest(bool start)
	{
		NewRun();
		UnityHost.SetPersistentDataPath(dataDir);
		if (start)
		{
			Start();
		}
	}

	/// <summary>
	/// A new run of the game on the same data folder: a fresh engine, the game's statics cleared, no cached files.
	/// </summary>
	static void NewRun()
	{
		UnityHost.Reset();
		foreach (Type type in typeof(DataClass).Assembly.GetTypes())
		{
			FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
			if (instance != null && !instance.IsInitOnly && typeof(UnityEngine.Object).IsAssignableFrom(instance.FieldType))
			{
				instance.SetValue(null, null);
			}
		}
		StartFlag.isStart = false;
		ItemOriginalData.dict = null;
		UnityAdsHelper.OnADFinished = default(DCAction);
		UnityAdsHelper.OnADFailed = default(DCAction);
		((System.Collections.IDictionary)typeof(DCFileManager).GetField("fileCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		GameScene.Register();
	}

	/// <summary>
	/// Scene 0: the start object creates the persistent objects, loads the data and, once sign-in
	/// answers, checks attendance.
	/// </summary>
	protected static void Start()
	{
		Application.LoadLevel(0);
		UnityHost.Step(4);
	}

	protected static void Restart()
	{
		NewRun();
		Start();
	}

	/// <summary>
	/// The game scene of the example, with the storyboard selecting Single mode and starting the
	/// match at the given difficulty.
	/// </summary>
	protected static GameData LoadSingleMatch(int difficulty, int gameTime = 60)
	{
		GameData gd = DataClass.Instance.gameData;
		gd.currentDifficulty = difficulty;
		gd.currentGameTime = gameTime;
		Application.LoadLevel("Game");
		UnityHost.Step(2);
		return gd;
	}

	/// <summary>
	/// A child object, laid out as a scene's UI would hold it.
	/// </summary>
	protected static GameObject Kid(GameObject parent, string name = "o")
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	protected static UnityEngine.UI.Text Txt(GameObject parent)
	{
		return Kid(parent).AddComponent<UnityEngine.UI.Text>();
	}

	/// <summary>
	/// A tab control whose pages are its children.
	/// </summary>
	protected static DCTab Tab(GameObject parent, int pages)
	{
		DCTab tab = Kid(parent).AddComponent<DCTab>();
		for (int i = 0; i < pages; i++)
		{
			Kid(tab.gameObject);
		}
		return tab;
	}

	/// <summary>
	/// The page a tab control shows, or -1.
	/// </summary>
	protected static int Shown(DCTab tab)
	{
		for (int i = 0; i < tab.transform.childCount; i++)
		{
			if (tab.transform.GetChild(i).gameObject.activeSelf)
			{
				return i;
			}
		}
		return -1;
	}

	protected static T Find<T>(string name) where T : Component
	{
		foreach (T c in Resources.FindObjectsOfTypeAll<T>())
		{
			if (c.gameObject.name == name)
			{
				return c;
			}
		}
		return null;
	}

	public void Dispose()
	{
		Exception[] thrown = UnityHost.Exceptions.ToArray();
		UnityHost.Reset();
		if (Directory.Exists(dataDir))
		{
			Directory.Delete(dataDir, true);
		}
		Assert.Empty(thrown);
	}
}
