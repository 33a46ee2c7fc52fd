using System;
using System.IO;
using Gokit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the console player does, in a fresh data folder, and plays it through the
/// player's commands.
/// </summary>
static class Play
{
    public static void Start(bool dev = false, bool keepSave = false)
    {
        if (false == keepSave)
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "slot-tests", Guid.NewGuid().ToString("N"));
        main.UsingDevMode = dev;
        SlotDefine.DebugFastMode = false;
        SlotDefine.DebugNoneStop = false;
        Slot.g_iCurSuppliedKey = 0;
        UnityEngine.Random.InitState(7);
        RNGManager.Seed(pRNGs.RngMersenneTwister, 7);
        Engine.Reset();
        new GameObject("main").AddComponent<main>();
        Assert.True(RunUntil(() => null != Slot.Instance && Slot.Instance.IsReadyToSlotMachine));
        Engine.Frame();
    }

    public static SaveSlotTable Save { get { return JsonTable_SavePath<SaveSlotTable>.Instance; } }

    public static Slot Slot { get { return Singleton<Slot>.Instance; } }

    public static void Click(string name)
    {
        Assert.Null(Program.Command("click", name));
    }

    public static bool RunUntil(Func<bool> done, float seconds = 30.0f)
    {
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            if (done())
                return true;
            Engine.Frame();
        }
        return done();
    }

    /// <summary>
    /// The next round's result comes from the supplied table's entry `key`.
    /// </summary>
    public static void Supply(int key)
    {
        Save.RemainTutorialCount = 1;
        Slot.g_iCurSuppliedKey = key;
    }

    /// <summary>
    /// Clicks Spin and runs the round to its end.
    /// </summary>
    public static void Spin()
    {
        Click("Spin");
        if (false == RunUntil(() => false == Slot.IsPlayingSlotMachine))
            Assert.Fail(ScreenText.Print());
        Engine.Frame();
    }

    /// <summary>
    /// Clicks Spin, runs the round to its end and answers the time until every reel stopped;
    /// `each` runs before each frame until then.
    /// </summary>
    public static float StopTime(Action each)
    {
        float begin = Time.time;
        Click("Spin");
        Assert.True(RunUntil(() =>
        {
            each();
            return Slot.Reel.Reels.TrueForAll(reel => reel.IsStoped);
        }));
        float time = Time.time - begin;
        Assert.True(RunUntil(() => false == Slot.IsPlayingSlotMachine));
        return time;
    }

    public static string Label(string name)
    {
        GameObject go = Find(name);
        return null == go ? null : go.GetComponent<UILabel>().text;
    }

    public static GameObject Find(string name)
    {
        foreach (GameObject root in Engine.RootObjects)
        {
            GameObject go = Find(root.transform, name);
            if (null != go)
                return go;
        }
        return null;
    }

    static GameObject Find(Transform t, string name)
    {
        if (false == t.gameObject.activeInHierarchy)
            return null;
        if (t.name == name)
            return t.gameObject;
        for (int i = 0; i < t.childCount; ++i)
        {
            GameObject go = Find(t.GetChild(i), name);
            if (null != go)
                return go;
        }
        return null;
    }

    /// <summary>
    /// The result window, top row first, as the player prints it.
    /// </summary>
    public static string[,] Window()
    {
        var window = new string[3, Slot.Reel.TotalCountReel];
        for (int x = 0; x < Slot.Reel.TotalCountReel; ++x)
        {
            for (int y = 0; y < 3; ++y)
                window[2 - y, x] = Slot.Reel.GetReel(x).FindPayLinkSymbol(y).GetName;
        }
        return window;
    }

    public static bool Logged(string text)
    {
        return Debug.Logged.Exists(e => e.message.Contains(text));
    }
}
