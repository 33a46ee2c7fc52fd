/*
 * Keeps the machine's fixed credit limits, its debug switches and the tunable settings that other
 * code reads through SlotDefine.Instance. Awake overwrites the public fields from the SlotDefine
 * text in Resources; if that text is missing, it logs an error and every setting keeps its
 * default.
 */
using UnityEngine;
using Gokit;
using DG.Tweening;
using Newtonsoft.Json;

/// <summary>
/// The machine's constants and settings; the settings are read from Resources/SlotDefine.json.
/// </summary>
public class SlotDefine : Singleton<SlotDefine>
{
    public enum GameMode
    {
        normal,
        TetrisMode,
        CopySymbol,
        ExpendWild,
    }

    public const string INIT_CREDITS = "1000000";
    public const ulong MAX_CREDITS = 999999999999;
    public const int FREE_CREDITS = 50000;

    public static bool DebugFastMode = false;
    public static bool DebugNoneStop = false;

    public float SPIN_SPEED;
    public float FREESPIN_SPEED;
    public int START_COUNT_ADD;
    public int NEXT_COUNT_ADD;
    public int WAIT_COUNT_ADD;
    public int FREESPIN_COUNT;
    public float StopTweenTimer;
    public Ease StopTweenBegin;
    public Ease StopTweenEnd;
    public Ease MoveReelTween;
    public Color m_backgroundColor;
    public GameMode m_gameMode = GameMode.normal;

    void Awake()
    {
        TextAsset settings = Resources.Load<TextAsset>("SlotDefine");
        if (null == settings)
        {
            Debug.LogError("Not Found Resources/SlotDefine");
            return;
        }

        // Only members named in the JSON change; the rest keep their initial values.
        JsonConvert.PopulateObject(settings.text, this);
    }
}
