// Stand-in for the audio toolkit behind AudioController: it plays nothing, keeps which clips play
// (each until Stop, or for music until the next PlayMusic) and reports each clip it starts.
using System.Collections.Generic;

public static class AudioController
{
    private static readonly HashSet<string> playing = new HashSet<string>();
    private static string music;

    /// <summary>Every clip started, in order, for the host to show.</summary>
    public static readonly List<string> started = new List<string>();

    public static void Play(string audioID)
    {
        playing.Add(audioID);
        started.Add(audioID);
    }

    public static void PlayMusic(string audioID)
    {
        if (music != null) Stop(music);
        music = audioID;
        Play(audioID);
    }

    public static void Stop(string audioID) => playing.Remove(audioID);

    public static bool IsPlaying(string audioID) => playing.Contains(audioID);
}
