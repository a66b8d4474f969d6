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
