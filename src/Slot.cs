/*
 * Runs the slot machine. Awake loads the pay line, supplied and pay out tables from SlotResource,
 * and Start builds one Reel per frame box, then sets IsReadyToSlotMachine once the reels are in
 * place. StartSpin launches DoSpin, which charges the bet or a free spin and starts every unfrozen
 * reel. When all reels have stopped, it runs skills and the bonus event, pays the lines, applies
 * scatters and hands the win to the double-up mode. While auto spin or free spins continue, a
 * finished round starts the next one itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gokit;

/// <summary>
/// The slot machine: its reels, its tables and the round.
/// </summary>
public class Slot : Singleton<Slot>
{
    /// <summary>
    /// The machine's reels, one per ReelBox, in box order.
    /// </summary>
    public static class Reel
    {
        /// <summary>
        /// Start fills this in box order, so a reel's list index equals its reel index; reels and
        /// symbols reach the machine through this shared static list.
        /// </summary>
        public static List<global::Reel> Reels = new List<global::Reel>();

        /// <summary>
        /// Scatters stopped on the result in this round; Symbol.DoStop counts them.
        /// </summary>
        public static int m_Count_Scatter = 0;

        public static int TotalCountReel { get { return Reels.Count; } }

        /// <summary>
        /// Two scatters down make the later reels wait for a third.
        /// </summary>
        public static bool IsWaitingScatter { get { return m_Count_Scatter >= 2; } }

        /// <summary>
        /// An out-of-range index logs an error and returns null, which ChangeSymbol and
        /// ResultSymbolList check for before use.
        /// </summary>
        public static global::Reel GetReel(int x)
        {
            if (x < 0 || x >= Reels.Count)
            {
                Debug.LogErrorFormat("Out of Bound Reel : {0}", x);
                return null;
            }
            return Reels[x];
        }
    }

    /// <summary>
    /// Static so other code reaches the resources and the symbol maker without a Slot reference;
    /// Awake sets both from components on this object.
    /// </summary>
    public static SlotResource resources;
    public static GenericSymbols genericSymbol;
    public static int total_payline_count = 0;
    public static int g_iCurSuppliedKey = 0;

    public EventFreeSpinMode eventFreeSpinMode;
    EventBonusGame m_eventBonusGame;
    SkillChangeVertical m_skill;

    Dictionary<int, PayLinesTables> m_payLines;
    Dictionary<int, SuppliedTables> m_supplied;
    /// <summary>
    /// One dictionary per pay out text, keyed by symbol name; every entry carries its text asset's
    /// name as table_id.
    /// </summary>
    List<Dictionary<string, PayOutTables>> m_payOutTables = new List<Dictionary<string, PayOutTables>>();

    public Dictionary<string, PayOutTables> CurPayOutTable { get; private set; }

    public bool IsReadyToSlotMachine { get; private set; }
    public bool IsPlayingSlotMachine { get; private set; }
    public bool IsAutoSpin { get; set; }

    void Awake()
    {
        resources = GetComponent<SlotResource>();
        genericSymbol = GetComponent<GenericSymbols>();
        eventFreeSpinMode = GetComponent<EventFreeSpinMode>();
        m_eventBonusGame = GetComponent<EventBonusGame>();
        m_skill = GetComponent<SkillChangeVertical>();

        // A table that fails to parse gives an empty dictionary, so lookups in it simply find
        // nothing.
        m_payLines = new PayLinesTables().Load(resources.m_PayLineTable.text) ?? new Dictionary<int, PayLinesTables>();
        total_payline_count = m_payLines.Count;
        m_supplied = new SuppliedTables().Load(resources.m_SuppliedTable.text) ?? new Dictionary<int, SuppliedTables>();

        foreach (TextAsset text in resources.m_PayOutTables)
        {
            // Texts that fail to parse are skipped; every row is stamped with the asset's name,
            // which TableId reads back to find a table by id.
            var table = new PayOutTables().Load(text.text);
            if (null == table)
                continue;

            foreach (PayOutTables pay in table.Values)
                pay.table_id = text.name;
            m_payOutTables.Add(table);
        }
        CurPayOutTable = m_payOutTables[0];
    }

    IEnumerator Start()
    {
        Reel.Reels.Clear();
        Reel.m_Count_Scatter = 0;

        for (int x = 0; x < Singleton<UI_SlotFrame>.Instance.Count; ++x)
        {
            GameObject go = new GameObject();
            go.transform.parent = transform;
            global::Reel reel = go.AddComponent<global::Reel>();
            reel.Init(transform, x);
            Reel.Reels.Add(reel);
        }

        Singleton<PlayCameraCtrl>.Instance.Init(SlotDefine.Instance.m_backgroundColor);
        Singleton<LevelManager>.Instance.LoadTable(resources);
        ChangePayOutTalbe();
        Singleton<UI_LabelInfo>.Instance.SetLabelInfo_Release(CurPayTableName());

        foreach (global::Reel reel in Reel.Reels)
        {
            reel.DoMoveReel();
            reel.FirstAddSymbol(reel.m_ReelIndex);
        }

        // The reels slide to their boxes first.
        if (false == SlotDefine.DebugFastMode)
            yield return new WaitForSeconds(1.0f);

        IsReadyToSlotMachine = true;
    }

    /// <summary>
    /// Every row of a table holds the same table_id, so the first row's value names the table; an
    /// empty table gives an empty string.
    /// </summary>
    static string TableId(Dictionary<string, PayOutTables> table)
    {
        foreach (PayOutTables pay in table.Values)
            return pay.table_id;
        return string.Empty;
    }

    public string CurPayTableName()
    {
        return TableId(CurPayOutTable);
    }

    /// <summary>
    /// Selects the pay table that the current level's `pay` names.
    /// </summary>
    public void ChangePayOutTalbe()
    {
        string id = LevelManager.cur_level_table.pay;
        foreach (var table in m_payOutTables)
        {
            if (TableId(table) == id)
            {
                CurPayOutTable = table;
                return;
            }
        }
        Debug.LogErrorFormat("Not Found PayOutTable : {0}", id);
    }

    public void Debug_Select_FirstTable()
    {
        CurPayOutTable = m_payOutTables[0];
    }

    public void Debug_Select_SecontTable()
    {
        if (m_payOutTables.Count > 1)
            CurPayOutTable = m_payOutTables[1];
    }

    public static Symbol ChangeSymbol(Symbol target, SymbolInfo.SymbolName symbolName, bool bEffect)
    {
        // Goes through the reel at the target's LINE_X and returns null when there is no such
        // reel.
        global::Reel reel = Reel.GetReel(target.LINE_X);
        if (null == reel)
            return null;
        return reel.ChangeSymbol(target, symbolName, bEffect);
    }

    public static void DestroySymbol(Symbol target, bool bEffect)
    {
        // World effect 1 plays for one second at the symbol's position; the symbol then goes back
        // to the GenericSymbols pool.
        if (bEffect && null != FXManagerWorld.Instance)
            FXManagerWorld.Instance.CreateFx(1, target._transform.position, 1.0f);

        genericSymbol.DestroySymbol(target);
    }

    /// <summary>
    /// The symbols on the result lines of reel x, from the first result line up.
    /// </summary>
    public static List<Symbol> ResultSymbolList(int x)
    {
        var list = new List<Symbol>();
        global::Reel reel = Reel.GetReel(x);
        if (null == reel)
            return list;

        // Rows run from 0 to RESULT_LINE_COUNT - 1 of reel x's box; rows where FindPaySymbol finds
        // nothing are skipped, so the list can be shorter.
        for (int y = 0; y < UI_SlotFrame.BOX(x).RESULT_LINE_COUNT; ++y)
        {
            Symbol symbol = reel.FindPaySymbol(y);
            if (null != symbol)
                list.Add(symbol);
        }
        return list;
    }

    public void StartSpin()
    {
        if (false == IsReadyToSlotMachine || IsPlayingSlotMachine)
            return;

        IsPlayingSlotMachine = true;
        StartCoroutine(DoSpin());
    }

    /// <summary>
    /// Stops early every turning reel that has added enough symbols to stop.
    /// </summary>
    public void SnapReels()
    {
        foreach (global::Reel reel in Reel.Reels)
        {
            if (false == reel.IsStoped && reel.CanSnap)
                reel.Snap();
        }
        Singleton<UI_Button_Spin>.Instance.SetButtonState(UI_Button_Spin.Button_State.snap);
    }

    IEnumerator DoSpin()
    {
        SaveSlotTable save = JsonTable_SavePath<SaveSlotTable>.Instance;
        LevelManager levelManager = Singleton<LevelManager>.Instance;
        UI_DoubleUpMode doubleUp = Singleton<UI_DoubleUpMode>.Instance;
        UI_Button_Spin button = Singleton<UI_Button_Spin>.Instance;
        // Read before UseFreeSpin, so the round that spends the last free spin is still handled as
        // a free round throughout.
        bool bFreeSpin = eventFreeSpinMode.IsFreeSpinMode;
        bool bLevelUp = false;

        // A win still waiting in the double-up mode goes into credits first.
        if (false == bFreeSpin && doubleUp.TotalWin > 0)
            yield return doubleUp.EndGame(0.0f);

        // The resources' speed replaces SlotDefine's value at the start of every round.
        SlotDefine.Instance.SPIN_SPEED = resources.Spin_Speed;

        if (bFreeSpin)
        {
            eventFreeSpinMode.UseFreeSpin();
        }
        else
        {
            // A failed charge ends the round at once: auto spin stops, the button returns to spin
            // and the shop alarm opens, all before any reel moves.
            if (false == save.DecreaseCredits(levelManager.totalBet))
            {
                IsAutoSpin = false;
                IsPlayingSlotMachine = false;
                button.SetButtonState(UI_Button_Spin.Button_State.spin);
                Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.Shop_Alarm);
                yield break;
            }
            // Experience is earned only on paid spins; the level-up events wait until the round's
            // other events are done.
            bLevelUp = levelManager.AccumulateExp();
        }
        save.IncreaseSpinCount();

        List<int> supplied = null;
        // A countdown: when it reaches 0, this round takes the next supplied result and the count
        // is reset; every other round passes a null list.
        save.RemainTutorialCount--;
        if (save.RemainTutorialCount <= 0)
        {
            supplied = NextSupplied();
            save.ResetRemainTutorialCount();
        }

        // Cleared before the reels turn, since stopping symbols add to it and IsWaitingScatter
        // reads it mid-spin.
        Reel.m_Count_Scatter = 0;
        var frozen = new List<global::Reel>();
        foreach (global::Reel reel in Reel.Reels)
        {
            reel.ResetReel();
            // A reel in the Freezing state is reset but not spun, so it keeps its symbols this
            // round.
            if (reel.CurState == global::Reel.ReelState.Freezing)
            {
                frozen.Add(reel);
                continue;
            }

            ReelBox box = UI_SlotFrame.BOX(reel.m_ReelIndex);
            // Later reels get more counts: with SPIN_COUNT 10 and NEXT_COUNT 3, reel 0 gets 10,
            // reel 2 gets 16 and reel 4 gets 22.
            reel.CurRemainSpinCount = box.SPIN_COUNT + box.NEXT_COUNT * reel.m_ReelIndex;
            reel.DoStartSpin(bFreeSpin, supplied);
        }

        button.SetButtonState(bFreeSpin ? UI_Button_Spin.Button_State.free :
            (IsAutoSpin ? UI_Button_Spin.Button_State.auto : UI_Button_Spin.Button_State.stop));

        // Checked once a frame until every reel, frozen ones included, reports IsStoped.
        while (false == IsStopedAll())
            yield return null;

        var skills = new List<Symbol>();
        int nBonus = 0;
        int nScatter = 0;
        for (int x = 0; x < Reel.TotalCountReel; ++x)
        {
            foreach (Symbol symbol in ResultSymbolList(x))
            {
                if (symbol.IsSkillSymbol)
                    skills.Add(symbol);
                if (symbol.GetSymbolType == SymbolInfo.TYPE.bonus)
                    ++nBonus;
                if (symbol.GetSymbolType == SymbolInfo.TYPE.scatter)
                    ++nScatter;
            }
        }

        // Skills run before the lines are paid, so a symbol that a skill changes pays as its new
        // symbol.
        yield return m_skill.DoSkill(skills);
        yield return m_eventBonusGame.BeginEvent(nBonus);

        var winSymbols = new List<Symbol>();
        ulong win = PayLines(winSymbols);
        foreach (Symbol symbol in winSymbols)
            symbol.WinEventBegin(Color.yellow);

        if (win > 0)
            yield return ShowWin(win);

        // Scatters are applied after the pay; three or more add FREESPIN_COUNT spins for the
        // following rounds.
        eventFreeSpinMode.BeginEvent(nScatter);

        // In auto spin the double-up game is ended straight away, so its win goes into credits
        // before the next round.
        yield return doubleUp.BeginGame(IsAutoSpin, eventFreeSpinMode.IsFreeSpinMode, levelManager.IsMaxBet, win);
        if (IsAutoSpin)
            yield return doubleUp.EndGame(0.0f);

        if (bLevelUp)
        {
            yield return levelManager.BeginEvent();
            yield return levelManager.DoLikeUs();
        }

        Singleton<UI_LabelInfo>.Instance.SetLabelInfo_Debug(string.Format("WIN {0:#,##0}", win), true);
        save.SaveTable();

        // A reel frozen before this round held its symbols through it.
        foreach (global::Reel reel in frozen)
            reel.EndFreezing();

        if (eventFreeSpinMode.IsFreeSpinMode)
            button.SetButtonState(UI_Button_Spin.Button_State.free);
        else
            button.SetButtonState(IsAutoSpin ? UI_Button_Spin.Button_State.auto : UI_Button_Spin.Button_State.spin);

        IsPlayingSlotMachine = false;

        // Comes after IsPlayingSlotMachine is cleared, because StartSpin ignores calls while a
        // round is playing.
        if (IsAutoSpin || eventFreeSpinMode.IsFreeSpinMode)
            StartSpin();
    }

    bool IsStopedAll()
    {
        foreach (global::Reel reel in Reel.Reels)
        {
            if (false == reel.IsStoped)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Hands out the table at the current key and moves the key on, wrapping to 0 at the first
    /// missing key: with keys 0, 1 and 2 the order is 0, 1, 2, 0.
    /// </summary>
    List<int> NextSupplied()
    {
        SuppliedTables table;
        if (false == m_supplied.TryGetValue(g_iCurSuppliedKey, out table))
        {
            Debug.LogErrorFormat("Not Found Supplied : {0}", g_iCurSuppliedKey);
            g_iCurSuppliedKey = 0;
            return null;
        }

        ++g_iCurSuppliedKey;
        if (false == m_supplied.ContainsKey(g_iCurSuppliedKey))
            g_iCurSuppliedKey = 0;

        return table.Supplieds;
    }

    /// <summary>
    /// The popup shows the win counting up, and closes when the count-up ends.
    /// </summary>
    IEnumerator ShowWin(ulong win)
    {
        UI_Popup popup = Singleton<UI_Popup>.Instance;
        Popup_Win.s_total_win = win;
        popup.OpenPopup(UI_Popup.PopupState.win);

        Popup_Win popupWin = popup.GetComponentInChildren<Popup_Win>(true);
        // Waits a frame at a time while the win popup stays open and is still counting up; a popup
        // that is already closed or has changed state is left alone.
        while (popup.CurPopupState == UI_Popup.PopupState.win && popupWin.IsCountUp)
            yield return null;

        if (popup.CurPopupState == UI_Popup.PopupState.win)
            popup.ClosePopup();
    }

    /// <summary>
    /// Each pay line reads its row on each reel from the left. A wild stands in for a symbol that
    /// allows wilds; a run of 3, 4 or 5 pays the line bet times pays[0], [1] or [2] of its first
    /// non-wild symbol (or of the first wild, for wilds alone), times the wild points in the run.
    /// </summary>
    ulong PayLines(List<Symbol> winSymbols)
    {
        ulong lineBet = Singleton<LevelManager>.Instance.Bet;
        ulong total = 0;

        foreach (PayLinesTables line in m_payLines.Values)
        {
            var run = new List<Symbol>();
            Symbol target = null;
            ulong wildPoint = 1;

            // Reads from reel 0 and breaks at the first symbol that ends the run, so only leading
            // matches count.
            for (int x = 0; x < line.count && x < Reel.TotalCountReel; ++x)
            {
                Symbol symbol = Reel.GetReel(x).FindPayLinkSymbol(line.y(x));
                if (null == symbol)
                    break;

                if (symbol.IsWildSymbol)
                {
                    // A wild that comes after a target which refuses wilds ends the run.
                    if (null != target && false == target.IsAllowWild)
                        break;
                }
                else if (null == target)
                {
                    // After leading wilds, the first non-wild must accept wilds to join; otherwise
                    // the run stays the wilds alone.
                    if (run.Count > 0 && false == symbol.IsAllowWild)
                        break;
                    target = symbol;
                }
                else if (symbol.GetSymbolName != target.GetSymbolName)
                {
                    break;
                }

                wildPoint *= (ulong)symbol.GetWildPoint;
                run.Add(symbol);
            }

            if (run.Count < 3)
                continue;

            Symbol paySymbol = (null != target) ? target : run[0];
            PayOutTables pay;
            if (false == CurPayOutTable.TryGetValue(paySymbol.GetName, out pay))
                continue;

            // Runs of 3, 4 and 5 read GetPays(0), GetPays(1) and GetPays(2). For example, a run of
            // four with bet 10, pays 20 and wild points multiplying to 4 wins 10 × 20 × 4 = 800.
            ulong lineWin = lineBet * (ulong)pay.GetPays(run.Count - 3) * wildPoint;
            if (lineWin == 0)
                continue;

            total += lineWin;
            // A symbol that lies on several winning lines is added once per line.
            winSymbols.AddRange(run);
        }
        return total;
    }
}
