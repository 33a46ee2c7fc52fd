/*
 * SymbolInfo is the serializable description of one kind of symbol. SymbolList is a per-reel
 * MonoBehaviour that holds that reel's Symbol instances in the order they were added.
 * FirstAddSymbol fills a whole column, AddSymbol appends one symbol at the spawn point, CutSymbol
 * removes the oldest and ChangeSymbol swaps one in place. Every add goes through _AddSymbol, which
 * sets the row, updates the only-one cooldown and links tall-symbol followers to the symbol before
 * them. The source of a new symbol is chosen in this order: the copy queue in CopySymbol mode, the
 * supplied result, basic symbols during the only-one cooldown, free-spin symbols, then normal
 * symbols.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class SymbolInfo
{
    /// <summary>
    /// The value is the number of follower rows under the head, e.g. h3 (2) yields two hidden
    /// followers.
    /// </summary>
    public enum Height
    {
        h1, h2, h3, h4,
    }

    /// <summary>
    /// The integer values are what Symbol.GetWildPoint returns; there is no x9.
    /// </summary>
    public enum WILD_POINT
    {
        none,
        x1 = 1,
        x2 = 2,
        x3 = 3,
        x4 = 4,
        x5 = 5,
        x6 = 6,
        x7 = 7,
        x8 = 8,
        x10 = 10
    }

    public enum SKILL
    {
        none,
        change_vertical,
        change_random,
        freezing,
        change_bomb,
        change_vertical_big,
        change_sword
    }

    public enum SPIN_EVENT
    {
        none,
        moreSpin,
    }

    public enum TYPE
    {
        basic,
        scatter,
        bonus
    }

    public enum SymbolName
    {
        none = -1,
        symbol_00 = 0,
        symbol_01 = 1,
        symbol_02 = 2,
        symbol_03 = 3,
        symbol_04 = 4,
        symbol_05 = 5,
        symbol_06 = 6,
        symbol_07 = 7,
        symbol_08 = 8,
        symbol_09 = 9,
        symbol_scatter = 10,
        symbol_wild_small = 11,
        symbol_wild_big = 12,
        symbol_skill = 13,
        symbol_bonus = 14,
    }

    public SymbolName m_symbol_name = SymbolName.none;
    public string m_anygroup = string.Empty;
    public TYPE m_type = TYPE.basic;
    public SKILL m_skill = SKILL.none;
    public Height m_height = Height.h1;

    public WILD_POINT m_wildPoint = WILD_POINT.x1;
    public bool m_AllowWild = true; 
    public bool m_WildExpend = false;
    public bool m_FreezingReel = false;
    public bool m_OnlyOne = false;
    public bool m_ShowPayTable = true;
    public Sprite m_sprite;

    public SymbolInfo() { }

    /// <summary>
    /// Copies all twelve fields; the sprite is shared by reference.
    /// </summary>
    public SymbolInfo(SymbolInfo toCopy)
    {
        m_symbol_name = toCopy.m_symbol_name;
        m_anygroup = toCopy.m_anygroup;
        m_type = toCopy.m_type;
        m_skill = toCopy.m_skill;
        m_height = toCopy.m_height;
        m_wildPoint = toCopy.m_wildPoint;
        m_WildExpend = toCopy.m_WildExpend;
        m_FreezingReel = toCopy.m_FreezingReel;
        m_OnlyOne = toCopy.m_OnlyOne;
        m_AllowWild = toCopy.m_AllowWild; 
        m_ShowPayTable = toCopy.m_ShowPayTable;
        m_sprite = toCopy.m_sprite;
    }
}

/// <summary>
/// 돌아갈 심볼의 정보를 갖고 있는 클래스
/// </summary>
public class SymbolList : MonoBehaviour
{
    /// <summary>
    /// Used by GetLineToSymbol and AddCopySymbol to find the ReelBox; FirstAddSymbol and AddSymbol
    /// take the reel index as a parameter instead.
    /// </summary>
    public int m_ReelIndex = 0;
    /// <summary>
    /// Position in the supplied result, advanced once per supplied symbol and reset to 0 only by
    /// ResetSymbolList.
    /// </summary>
    int m_SuppliedCount;
    /// <summary>
    /// Set to RESULT_LINE_COUNT - 1 when an only-one symbol is added and decremented (floored at 0)
    /// by every other add; with 3 result lines the next two random symbols come from basic_type.
    /// </summary>
    int m_OnlyOneCount = 0;
    /// <summary>
    /// Index 0 is the oldest symbol, which is the one CutSymbol removes.
    /// </summary>
    List<Symbol> m_Symbols = new List<Symbol>();
    Queue<SymbolInfo.SymbolName> copySymbols = new Queue<SymbolInfo.SymbolName>();

    
    bool IsOnlyOneCount { get { return (m_OnlyOneCount > 0); } }

    public void ResetSymbolList()
    {
        m_SuppliedCount = 0;
    }

    public int SymbolCount
    {
        get { return m_Symbols.Count; }
    }

    public Symbol FirstSymbol
    {
        get
        {
            if (m_Symbols == null || m_Symbols.Count == 0)
                return null;

            return m_Symbols[0];
        }
    }

    public Symbol LastSymbol
    {
        get
        {
            if (m_Symbols == null || m_Symbols.Count == 0)
                return null;

            return m_Symbols[m_Symbols.Count - 1];
        }
    }

    public Symbol GetSymbol(int idx)
    {
        if (idx < 0 || idx >= m_Symbols.Count)
        {
            Debug.LogErrorFormat("Failed GetSymbol {0}", idx);
            return null;
        }
        return m_Symbols[idx];
    }
    public Symbol GetLineToSymbol(int line)
    {
        if (line < 0 || line >= m_Symbols.Count)
        {
            Debug.LogErrorFormat("Failed GetSymbol {0}", line);
            return null;
        }
        if (UI_SlotFrame.BOX(m_ReelIndex).m_moveDir == ReelBox.eMOVE_DIR.down)
            return m_Symbols[line];
        return m_Symbols[(m_Symbols.Count - 1) - line];
    }

    public Symbol FindPaySymbol(int y)
    {
        return m_Symbols.Find(s => s.pay_y == y);
    }

    /// <summary>
    /// A match may be a hidden follower, so this returns its head instead; null if no symbol has
    /// that pay_y.
    /// </summary>
    public Symbol FindPayLinkSymbol(int y)
    {
        Symbol s = m_Symbols.Find(symbol => symbol.pay_y == y);
        if (s != null)
        {
            if (s.m_LinkSymbol != null)
                return s.m_LinkSymbol;
        }
        return s;
    }

    /// <summary>
    /// The new symbol takes the old one's parent, position, index and row, and the old one is
    /// destroyed afterwards. Any failure returns null with the list unchanged. The replacement
    /// skips _AddSymbol, so its link and only-one bookkeeping are not recomputed.
    /// </summary>
    public Symbol ChangeSymbol(Symbol target, SymbolInfo.SymbolName symbolName, bool bEffect)
    {
        if (target == null)
        {
            Debug.LogError("Faild ChangeSymbol:target is null");
            return null;
        }

        var pack = Slot.resources.FindSymbolPack(symbolName);
        if (pack == null)
        {
            Debug.LogErrorFormat("Faild ChangeSymbol:FindSymbolPack - {0}", symbolName);
            return null;
        }
        var index = m_Symbols.IndexOf(target);
        if (index == -1)
        {
            Debug.LogError("Faild ChangeSymbol:IndexOf is -1");
            return null;
        }
        var newSymbol = Slot.genericSymbol.CreateSymbol(target._transform.parent, -1, target._position, pack);
        if (newSymbol == null)
        {
            Debug.LogError("Faild ChangeSymbol:NewSymbol is null");
            return null;
        }
        newSymbol.CopyLine(m_Symbols[index].LINE_X, m_Symbols[index].LINE_Y);
        m_Symbols[index] = newSymbol;
        Slot.DestroySymbol(target, bEffect);
        return newSymbol;
    }

    public void ResetSymbolStateAll()
    {
        for (var i = 0; i < m_Symbols.Count; i++)
            GetLineToSymbol(i).SetSymbolState(SymbolState.eState.normal);
    }

    public bool DestroySymbol(Symbol s)
    {
        if (s == null)
            return false;
        Slot.genericSymbol.DestroySymbol(s);
        m_Symbols.Remove(s);
        return true;
    }

    public void DestroySymbolAll()
    {
        foreach (var s in m_Symbols)
            Slot.genericSymbol.DestroySymbol(s);
        m_Symbols.Clear();
    }

    /// <summary>
    /// Removes at most the oldest symbol per call, and only when its y equals deadLine exactly.
    /// </summary>
    public bool CutSymbol(float deadLine)
    {
        if (m_Symbols.Count == 0)
            return (false);

        Symbol s = GetSymbol(0);
        if (s != null)
        {
            if (s._position.y == deadLine)
            {
                DestroySymbol(s);
                return (true);
            }
        }
        return (false);
    }

    /// <summary>
    /// Rebuilds the column from scratch, one symbol per row position. With a supplied result each
    /// row asks Reel.IsResultRemainCount about the rows still to fill after it (TOTAL_LINE_COUNT 6,
    /// row 0 passes 5). Symbols taken from the copy queue are not fed back into it.
    /// </summary>
    public void FirstAddSymbol(int x, bool bFreeSpinMode = false, List<int> suppliedResult = null)
    {
        DestroySymbolAll();
        ReelBox box = UI_SlotFrame.BOX(x);
        for (var i = 0; i < box.TOTAL_LINE_COUNT; ++i)
        {
            var pos = box.GetSymbolToPosition(i);

            Symbol symbol = GetCopySymbol(pos);
            if (symbol != null)
                _AddSymbol(false, symbol, x, i);
            else
            {
                if (suppliedResult != null)
                {
                    bool bSupplied = Reel.IsResultRemainCount(x, box.TOTAL_LINE_COUNT - (i + 1));
                    if (bSupplied)
                        symbol = Slot.genericSymbol.GetSuppliedSymbol(transform, pos, Slot.Reel.Reels.Count, 
                            box.RESULT_LINE_COUNT, x, m_SuppliedCount++, suppliedResult);
                    else
                        symbol = Slot.genericSymbol.GenericSymbol(transform, GenericSymbols.GenericType.basic_type, pos, x);
                }
                else if (IsOnlyOneCount)
                    symbol = Slot.genericSymbol.GenericSymbol(
                                    transform, GenericSymbols.GenericType.basic_type, pos, x);
                else if (bFreeSpinMode)
                    symbol = Slot.genericSymbol.GenericSymbol(
                                    transform, GenericSymbols.GenericType.freespin_mode, pos, x);
                else
                    symbol = Slot.genericSymbol.GenericSymbol(
                                    transform, GenericSymbols.GenericType.normal_mode, pos, x);

                _AddSymbol(false, symbol, x, i);
                AddCopySymbol(symbol);
            }
        }
    }
    /// <summary>
    /// SetLinkSymbol must run before the Add so LastSymbol is still the previous symbol.
    /// </summary>
    void _AddSymbol(bool bResultLine, Symbol symbol, int x, int y = -1)
    {
        if (symbol == null)
        {
            Debug.LogError("is null object to symbol");
            return;
        }
        symbol.StopLine(x, y);

        if (symbol.IsOnlyOne)
            m_OnlyOneCount = UI_SlotFrame.BOX(x).RESULT_LINE_COUNT - 1;
        else
        {
            m_OnlyOneCount--;
            if (m_OnlyOneCount < 0) m_OnlyOneCount = 0;
        }

        SetLinkSymbol(symbol);
        m_Symbols.Add(symbol);
    }

    Symbol GetCopySymbol(Vector3 position)
    {
        if (SlotDefine.Instance.m_gameMode != SlotDefine.GameMode.CopySymbol)
            return (null);

        Symbol symbol = null;
        if (copySymbols != null && copySymbols.Count > 0)
        {
            SymbolInfo.SymbolName symbolName = copySymbols.Dequeue();
            symbol = Slot.genericSymbol.CreateSymbol(transform, symbolName, position);
        }

        return (symbol);
    }
    /// <summary>
    /// Only refills an empty queue and never from an only-one symbol. Random.Range on ints excludes
    /// the maximum, so with 3 result lines it picks 3 to 5 and queues 2 to 4 copies, giving runs of
    /// 3 to 5 equal symbols counting the original.
    /// </summary>
    void AddCopySymbol(Symbol symbol)
    {
        if (SlotDefine.Instance.m_gameMode != SlotDefine.GameMode.CopySymbol)
            return;

        if (copySymbols != null && copySymbols.Count == 0 && symbol.IsOnlyOne == false)
        {
            int number = UnityEngine.Random.Range(
                UI_SlotFrame.BOX(m_ReelIndex).RESULT_LINE_COUNT,
                    UI_SlotFrame.BOX(m_ReelIndex).RESULT_LINE_COUNT * 2);
            for(int i= 0; i < number - 1; i++)
                copySymbols.Enqueue(symbol.GetSymbolName);
        }
    }

    /// <summary>
    /// New symbols get row -1 and keep it until DoMove calls StopLine.
    /// </summary>
    public bool AddSymbol(int reel_count, int reel_index, bool bResultLine, bool bFreeSpinMode, List<int> suppliedResult)
    {
        ReelBox box = UI_SlotFrame.BOX(reel_index);
        Symbol symbol = GetCopySymbol(box.SpawnPosition);
        if (symbol != null)
        {
            _AddSymbol(bResultLine, symbol, reel_index, -1);
            return (true);
        }

        if (suppliedResult != null)
        {
            if (bResultLine)
            {
                symbol = Slot.genericSymbol.GetSuppliedSymbol(transform, box.SpawnPosition, reel_count,
                    box.RESULT_LINE_COUNT, reel_index, m_SuppliedCount++, suppliedResult);
            }
            // 결과 값이 아니라 랜덤값이다.
            else
            {
                symbol = Slot.genericSymbol.GenericSymbol(transform, GenericSymbols.GenericType.basic_type,
                                                            box.SpawnPosition, reel_index);
            }
        }
        else if (IsOnlyOneCount)
            symbol = Slot.genericSymbol.GenericSymbol(
                                            transform, GenericSymbols.GenericType.basic_type,
                                            box.SpawnPosition, reel_index);
        else if (bFreeSpinMode)
            symbol = Slot.genericSymbol.GenericSymbol(
                                            transform, GenericSymbols.GenericType.freespin_mode,
                                            box.SpawnPosition, reel_index);
        else
            symbol = Slot.genericSymbol.GenericSymbol(
                                            transform, GenericSymbols.GenericType.normal_mode,
                                            box.SpawnPosition, reel_index);

        _AddSymbol(bResultLine, symbol, reel_index, -1);
        AddCopySymbol(symbol);
        return (true);
    }

    /// <summary>
    /// Trace for an h3 head: the first follower gets m_CountLink 1 and the second gets 0. The next
    /// symbol then fails both tests and is shown. A symbol added to an empty list keeps its current
    /// active state.
    /// </summary>
    void SetLinkSymbol(Symbol cur)
    {
        if (m_Symbols.Count == 0)
            return;

        if ((int)LastSymbol.GetHeight > 0 && !LastSymbol.IsLinkSymbol)
        {
            cur.m_CountLink = (int)LastSymbol.GetHeight - 1;
            cur.SetLinkSymbol(LastSymbol);
        }
        else if (LastSymbol.m_CountLink > 0 && LastSymbol.IsLinkSymbol)
        {
            cur.m_CountLink = LastSymbol.m_CountLink - 1;
            cur.SetLinkSymbol(LastSymbol.m_LinkSymbol);
        }
        else
        {
            cur.gameObject.SetActive(true);
        }
    }
}
