// Stand-in for the MusicManager plugin: keeps the music volume it is set to (no sound is played here).
using UnityEngine;

public static class MusicManager
{
    public static float volume { get; private set; } = 1f;

    public static void setVolume(float volume, float fadeTime)
    {
        MusicManager.volume = volume;
        Debug.Log("Music volume " + volume + (fadeTime > 0f ? " over " + fadeTime + " s" : ""));
    }
}
