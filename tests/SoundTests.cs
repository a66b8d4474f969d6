using System;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	static AudioSource[] Playing(string clip)
	{
		return Array.FindAll(Resources.FindObjectsOfTypeAll<AudioSource>(), a => a.isPlaying && a.gameObject.activeSelf && a.clip != null && a.clip.name == clip);
	}

	[Fact]
	public void Sound_PlaysTheNamedClipsAtTheEffectVolumeAndFadesControlledSources()
	{
		AudioProvider ap = AudioProvider.Instance;
		Assert.Equal("crash", ap.GetAudioClip("crash").name);
		AudioSource src = new GameObject("src").AddComponent<AudioSource>();
		Assert.False(ap.PlayAudioSource(src, "none"));
		Assert.False(src.isPlaying);
		ap.GetAudioData("crash").clip.length = 0.5f;
		ap.GetAudioData("crash").volume = 0.8f;
		Assert.True(ap.PlayAudioSource(src, "crash"));
		Assert.True(src.isPlaying);
		Assert.Equal(0.8f, src.volume);
		src.Stop();

		// Sound pops play at the effect volume and go when the clip ends.
		SettingData.Instance.effectVolume = 0.5f;
		DCUtility.soundPopAtOrigin("crash");
		Assert.Equal(0.4f, Playing("crash")[0].volume, 4);
		UnityHost.Build(() => new GameObject("pop").AddComponent<DCSoundPop>().soundName = "crash");
		Assert.Equal(2, Playing("crash").Length);
		new GameObject("anim").AddComponent<DCAnimToSound>().SoundPop("crash");
		AudioSource pooled = Array.Find(Playing("crash"), a => a.name.StartsWith("audioPop"));
		UnityHost.RunSeconds(0.55f);
		Assert.False(pooled.gameObject.activeSelf);
		Assert.Empty(Playing("crash"));

		// A controlled source fades in over fadeTime to its own volume and fades out to a stop.
		GameObject bgm = new GameObject("bgm");
		AudioSource music = bgm.AddComponent<AudioSource>();
		music.volume = 0.6f;
		music.loop = true;
		music.clip = ap.GetAudioClip("newSeason");
		DCAudioControl control = bgm.AddComponent<DCAudioControl>();
		control.fadeTime = 0.5f;
		UnityHost.Step();
		Assert.False(music.enabled);
		control.Startup();
		Assert.Equal(DCAudioControl.Stat.fadein, control.stat);
		Assert.Equal(0f, music.volume);
		UnityHost.RunSeconds(0.25f);
		Assert.InRange(music.volume, 0.25f, 0.35f);
		UnityHost.RunSeconds(0.3f);
		Assert.Equal(DCAudioControl.Stat.play, control.stat);
		Assert.Equal(0.6f, music.volume);
		control.Quit();
		Assert.Equal(DCAudioControl.Stat.fadeout, control.stat);
		UnityHost.RunSeconds(0.55f);
		Assert.Equal(DCAudioControl.Stat.ready, control.stat);
		Assert.False(music.isPlaying);
		Assert.False(music.enabled);
	}

	[Fact]
	public void PooledAudioControl_GoesBackToThePoolWhenTheSoundEnds()
	{
		GameObject prefab = new GameObject("loopPrefab");
		prefab.AddComponent<AudioSource>().clip = AudioProvider.Instance.GetAudioClip("item");
		prefab.GetComponent<AudioSource>().clip.length = 0.3f;
		prefab.AddComponent<DCAudioControlPoolSpawner>().endWithSoundOver = true;
		prefab.SetActive(false);
		Transform t = PoolManagerUtility.Spawn("audio", prefab, Vector3.zero, Quaternion.identity);
		UnityHost.Step();
		t.GetComponent<DCAudioControlPoolSpawner>().Startup();
		Assert.True(t.GetComponent<AudioSource>().isPlaying);

		// One started before its first frame still stops on Quit, and goes back to the pool too.
		Transform u = PoolManagerUtility.Spawn("audio", prefab, Vector3.zero, Quaternion.identity);
		DCAudioControlPoolSpawner control = u.GetComponent<DCAudioControlPoolSpawner>();
		control.init();
		control.Startup();
		UnityHost.Step();
		control.Quit();
		UnityHost.Step();
		Assert.False(u.GetComponent<AudioSource>().isPlaying);
		Assert.False(u == null);
		Assert.False(u.gameObject.activeSelf);

		UnityHost.RunSeconds(0.35f);
		Assert.False(t == null);
		Assert.False(t.gameObject.activeSelf);
	}
}
