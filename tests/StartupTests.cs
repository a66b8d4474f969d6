using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void StartUp_CreatesThePersistentObjectsLoadsDataAndChecksAttendance()
	{
		Assert.True(StartFlag.isStart);
		UserData ud = DataClass.Instance.userData;
		Assert.Equal(5, ud.seasonData.Count);
		Assert.True(ud.seasonData[0].isUnlock);
		Assert.False(ud.seasonData[1].isUnlock);
		Assert.Equal(1, (int)ud.attendanceCount);
		Assert.True(File.Exists(Path.Combine(dataDir, "userData.json")));
		Assert.NotNull(SettingData.Instance);
		Assert.True(ItemOriginalData.paddleList.Count >= 6);

		// A second copy of a singleton destroys itself.
		GameObject copy = new GameObject("copy");
		copy.AddComponent<DataClass>();
		UnityHost.Step();
		Assert.True(copy == null);
	}
}

public class StartupBeforeStartTests : GameTest
{
	public StartupBeforeStartTests() : base(false) { }

	[Fact]
	public void StartUp_BeforeTheStart_SingletonsDestroyThemselvesAndJumpTo0SceneLoadsTheStart()
	{
		UnityHost.Build(() =>
		{
			GameObject early = new GameObject("early");
			early.AddComponent<DataClass>();
			early.AddComponent<SettingData>();
			early.AddComponent<AudioProvider>();
			early.AddComponent<AdManager>();
			early.AddComponent<BillingManager>();
			early.AddComponent<JumpTo0Scene>();
			new GameObject("paddle").AddComponent<PaddleEffectAttach>();
		});
		Assert.True(DataClass.Instance == null && SettingData.Instance == null && AudioProvider.Instance == null);
		Assert.True(AdManager.Instance == null && BillingManager.Instance == null);
		UnityHost.Step(3);
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.True(StartFlag.isStart);
		Assert.True(DataClass.Instance != null && SettingData.Instance != null && BillingManager.Instance != null);
	}
}

public class TitleScreenTests : GameTest
{
	[Fact]
	public void TitleScreen_PermissionDialogStartButtonSignInAndLoadWithGauge()
	{
		LoadScene title = null;
		UnityHost.Build(() =>
		{
			title = new GameObject("title").AddComponent<LoadScene>();
			title.sceneName = "Game";
			title.gaugeObj = new GameObject("gauge");
			title.interect = new GameObject("tabs").AddComponent<DCTab>();
			new GameObject("startBtn").transform.SetParent(title.interect.transform);
			new GameObject("loading").transform.SetParent(title.interect.transform);
			title.dlg = ((GameObject)Object.Instantiate(PrefabProvider.Instance.GetPrefabObject("dlg"))).GetComponent<Dialogue>();
			title.dlg.gameObject.SetActive(false);
		});
		GameObject startBtn = title.interect.transform.GetChild(0).gameObject;
		UnityHost.Step(2);
		Assert.True(title.dlg.gameObject.activeSelf);
		Assert.Equal("Permission", title.dlg.titleText.text);
		Assert.False(startBtn.activeSelf);
		title.dlg.ButtonActSelect(0);
		UnityHost.RunSeconds(1.1f);
		Assert.True(startBtn.activeSelf);

		title.ButtonAct_Start();
		Assert.False(startBtn.activeSelf);
		Assert.True(title.dlg.gameObject.activeSelf);
		Assert.Equal("Storage", title.dlg.titleText.text);
		title.dlg.ButtonActSelect(0);
		float gauge = 0;
		for (int i = 0; i < 60 && Application.loadedLevelName != "Game"; i++)
		{
			gauge = title.gaugeObj.transform.localScale.x;
			UnityHost.Step();
		}
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(gauge > 0.2f);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}
}
