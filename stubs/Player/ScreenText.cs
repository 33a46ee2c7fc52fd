// The console player's view of the screen (the host's part): what a player would see, as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GoKit;
using Gokit;
using UnityEngine;

public static class ScreenText
{
    /// <summary>
    /// Half the screen's width: the double-up card panel waits beyond it until it slides in.
    /// </summary>
    const float HALF_WIDTH = 640.0f;

    static bool IsOnScreen(GameObject go)
    {
        return go.activeInHierarchy && Mathf.Abs(go.transform.position.x) <= HALF_WIDTH;
    }

    static void Walk(Transform t, Action<GameObject> visit)
    {
        if (false == IsOnScreen(t.gameObject) || null != t.GetComponent<Symbol>() || null != t.GetComponent<Box>())
            return;
        visit(t.gameObject);
        for (int i = 0; i < t.childCount; ++i)
            Walk(t.GetChild(i), visit);
    }

    static void WalkAll(Action<GameObject> visit)
    {
        foreach (GameObject root in Engine.RootObjects)
            Walk(root.transform, visit);
    }

    public static UIButton FindButton(string name)
    {
        UIButton found = null;
        WalkAll(go =>
        {
            if (null == found && go.name == name)
                found = go.GetComponent<UIButton>();
        });
        return found;
    }

    public static string Print()
    {
        var sb = new StringBuilder();
        sb.AppendFormat(CultureInfo.InvariantCulture, "=== scene {0}   time {1:0.00}s{2}\n", Engine.SceneName, Time.time,
            Time.timeScale != 1.0f ? string.Format(CultureInfo.InvariantCulture, "   speed x{0}", Time.timeScale) : "");

        var labels = new List<string>();
        var buttons = new List<string>();
        WalkAll(go =>
        {
            UILabel label = go.GetComponent<UILabel>();
            if (null != label)
                labels.Add(go.name + ": " + label.text.Replace("\n", " | "));
            UISlider slider = go.GetComponent<UISlider>();
            if (null != slider)
                labels.Add(string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.00}", go.name, slider.value));
            UIButton button = go.GetComponent<UIButton>();
            if (null != button)
                buttons.Add(ButtonText(button));
        });
        if (labels.Count > 0)
            sb.Append("labels  ").Append(string.Join("   ", labels)).Append('\n');
        if (buttons.Count > 0)
            sb.Append("buttons ").Append(string.Join(" ", buttons)).Append('\n');

        if (null != Camera.main)
            sb.AppendFormat("camera  background {0}  position {1}\n", Camera.main.backgroundColor, Camera.main.transform.position);

        UI_Popup popup = Singleton<UI_Popup>.Instance;
        if (null != popup && popup.IsOpenPopup)
            sb.AppendFormat("popup   {0}\n", popup.CurPopupState);

        GoMessageBoxNGUI box = UnityEngine.Object.FindObjectOfType<GoMessageBoxNGUI>();
        if (null != box && box.IsOpen)
            sb.AppendFormat("box     \"{0}\"\n", box.Text);

        if (GoWaitingNGUI.IsLoading)
            sb.Append("loading ...\n");

        UI_DoubleUpMode doubleUp = Singleton<UI_DoubleUpMode>.Instance;
        if (null != doubleUp && doubleUp.m_goAniCard.activeInHierarchy)
            sb.AppendFormat("card    {0}\n", doubleUp.m_goAniCard.GetComponent<Animator>().CurrentState);

        AppendReels(sb);
        AppendEffects(sb);

        var sounds = AudioController.TakePlayed();
        if (sounds.Count > 0)
            sb.Append("sounds  ").Append(string.Join(", ", sounds)).Append('\n');

        foreach (var entry in Debug.TakeLogged())
        {
            if (entry.type != LogType.Log)
                sb.AppendFormat("{0,-7} {1}\n", entry.type.ToString().ToLowerInvariant(), entry.message.Split('\n')[0]);
        }
        return sb.ToString();
    }

    public static string ButtonText(UIButton button)
    {
        string text = "[" + button.name;
        UISprite sprite = button.GetComponent<UISprite>();
        if (null == sprite)
        {
            foreach (UISprite child in button.GetComponentsInChildren<UISprite>(false))
            {
                sprite = child;
                break;
            }
        }
        if (null != sprite)
            text += " " + sprite.spriteName;
        if (false == button.CanFire)
            text += " (disabled)";
        return text + "]";
    }

    static void AppendReels(StringBuilder sb)
    {
        if (null == Singleton<Slot>.Instance || Slot.Reel.TotalCountReel == 0)
            return;

        int rows = UI_SlotFrame.BOX(0).RESULT_LINE_COUNT;
        sb.Append("reels\n");
        for (int y = rows - 1; y >= 0; --y)
        {
            sb.Append("  ");
            foreach (Reel reel in Slot.Reel.Reels)
                sb.AppendFormat("{0,-24} ", SymbolText(reel.FindPayLinkSymbol(y)));
            sb.Append('\n');
        }
        sb.Append("  ");
        foreach (Reel reel in Slot.Reel.Reels)
        {
            ReelBox box = UI_SlotFrame.BOX(reel.m_ReelIndex);
            string state = reel.CurState.ToString();
            if (box.m_goLightFrame.activeSelf)
                state += " light";
            if (box.m_goFreezFrame.activeSelf)
                state += " frozen";
            sb.AppendFormat("{0,-24} ", state);
        }
        sb.Append('\n');
    }

    static string SymbolText(Symbol symbol)
    {
        if (null == symbol)
            return "-";

        SymbolState state = symbol.GetComponent<SymbolState>();
        for (int i = 1; i < state.m_goStats.Length; ++i)
        {
            if (state.m_goStats[i].activeSelf)
                return symbol.GetName + "(" + (SymbolState.eState)i + ")";
        }
        return symbol.GetName;
    }

    static void AppendEffects(StringBuilder sb)
    {
        var names = new List<string>();
        foreach (FxManager fx in new FxManager[] { FXManagerWorld.Instance, FXManagerUI.Instance })
        {
            if (null == fx)
                continue;
            for (int i = 0; i < fx.transform.childCount; ++i)
                names.Add(fx.transform.GetChild(i).name);
        }
        if (names.Count > 0)
            sb.Append("effects ").Append(string.Join(", ", names)).Append('\n');
    }
}
