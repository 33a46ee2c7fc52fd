using UnityEngine;
using Gokit;

/// <summary>
/// The game's audio switch: mutes or unmutes AudioController.
/// </summary>
public class iAudio : Singleton<iAudio>
{
    void Start()
    {
        SetActiveSound(Popup_Option.s_bSoundON);
    }

    public void SetActiveSound(bool bActive)
    {
        AudioController.SetGlobalVolume(bActive ? 1.0f : 0.0f);
    }
}
