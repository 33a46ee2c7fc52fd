// Stand-in for AudioController (the sound kit): no sound device; a played sound "plays" for SoundLength seconds of engine time.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    public const float SoundLength = 1f;

    private static readonly Dictionary<string, float> s_endTimes = new Dictionary<string, float>();
    private static readonly List<string> s_played = new List<string>();
    private static float s_volume = 1f;

    static AudioController()
    {
        Engine.OnReset += Clear;
    }

    /// <summary>
    /// Play returns nothing in this stub, whereas the real AudioController returns the AudioObject
    /// that plays the sound.
    /// </summary>
    public static void Play(string name)
    {
        if (s_volume <= 0f || string.IsNullOrEmpty(name))
        {
            return;
        }
        s_endTimes[name] = Time.time + SoundLength;
        s_played.Add(name);
    }

    public static void Stop(string name)
    {
        if (name != null)
        {
            s_endTimes.Remove(name);
        }
    }

    public static bool IsPlaying(string name)
    {
        float end;
        return name != null && s_volume > 0f && s_endTimes.TryGetValue(name, out end) && Time.time < end;
    }

    public static void SetGlobalVolume(float volume)
    {
        s_volume = Mathf.Clamp01(volume);
        if (s_volume <= 0f)
        {
            s_endTimes.Clear();
        }
    }

    public static float GetGlobalVolume()
    {
        return s_volume;
    }

    // The names played since the last call, for the player's screen.
    public static List<string> TakePlayed()
    {
        List<string> played = new List<string>(s_played);
        s_played.Clear();
        return played;
    }

    private static void Clear()
    {
        s_endTimes.Clear();
        s_played.Clear();
        s_volume = 1f;
    }
}
