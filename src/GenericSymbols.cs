using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Gokit;

/// <summary>
/// Makes the reels' symbols: by the pay table's frequencies, by name or from a supplied result,
/// and keeps destroyed symbols in a pool for reuse.
/// </summary>
public class GenericSymbols : MonoBehaviour
{
    public enum GenericType
    {
        normal_mode,
        freespin_mode,
        basic_type,
    }

    public GameObject m_goSymbol;

    Stack<Symbol> m_pool = new Stack<Symbol>();

    public Symbol CreateSymbol(Transform parent, int reel_index, Vector3 position, SymbolInfo pack)
    {
        if (null == pack)
        {
            Debug.LogError("Failed CreateSymbol:pack is null");
            return null;
        }

        Symbol symbol = m_pool.Count > 0 ? m_pool.Pop() : Instantiate(m_goSymbol).GetComponent<Symbol>();
        symbol.gameObject.name = pack.m_symbol_name.ToString();
        symbol.transform.parent = parent;
        symbol.transform.localPosition = position;
        symbol.gameObject.SetActive(true);
        symbol.InitSymbol(symbol.GetComponent<SymbolState>(), pack);
        return symbol;
    }

    public Symbol CreateSymbol(Transform parent, SymbolInfo.SymbolName symbolName, Vector3 position)
    {
        return CreateSymbol(parent, -1, position, Slot.resources.FindSymbolPack(symbolName));
    }

    /// <summary>
    /// Picks a symbol by the current pay table's frequencies for reel x: the free-spin ones in
    /// freespin_mode, and only basic symbols for basic_type.
    /// </summary>
    public Symbol GenericSymbol(Transform parent, GenericType type, Vector3 position, int x)
    {
        var packs = new List<SymbolInfo>();
        var weights = new List<int>();
        int total = 0;

        foreach (var pair in Singleton<Slot>.Instance.CurPayOutTable)
        {
            SymbolInfo.SymbolName symbolName;
            if (false == Enum.TryParse(pair.Key, out symbolName))
                continue;

            SymbolInfo pack = Slot.resources.FindSymbolPack(symbolName);
            if (null == pack)
                continue;

            if (type == GenericType.basic_type && (pack.m_type != SymbolInfo.TYPE.basic ||
                pack.m_wildPoint != SymbolInfo.WILD_POINT.none || pack.m_skill != SymbolInfo.SKILL.none))
                continue;

            int weight = (type == GenericType.freespin_mode) ? pair.Value.GetFrequncy_FreeSpin(x) : pair.Value.GetFrequncy_Normal(x);
            if (weight <= 0)
                continue;

            packs.Add(pack);
            weights.Add(weight);
            total += weight;
        }

        if (total <= 0)
        {
            Debug.LogErrorFormat("No Frequency : reel {0} {1}", x, type);
            return null;
        }

        int pick = UnityEngine.Random.Range(0, total);
        int i = 0;
        while (pick >= weights[i])
        {
            pick -= weights[i];
            ++i;
        }
        return CreateSymbol(parent, x, position, packs[i]);
    }

    /// <summary>
    /// The supplied list holds the result rows one after another, reel_count symbols a row, from
    /// the first result line on.
    /// </summary>
    public Symbol GetSuppliedSymbol(Transform parent, Vector3 position, int reel_count, int result_line_count,
        int x, int supplied_index, List<int> supplied)
    {
        int index = supplied_index * reel_count + x;
        if (supplied_index >= result_line_count || index >= supplied.Count)
        {
            Debug.LogErrorFormat("Out of Bound Supplied : {0}", index);
            return GenericSymbol(parent, GenericType.basic_type, position, x);
        }

        return CreateSymbol(parent, (SymbolInfo.SymbolName)supplied[index], position);
    }

    public void DestroySymbol(Symbol symbol)
    {
        if (null == symbol)
            return;

        symbol.transform.DOKill();
        symbol.OnDestroySymbol();
        symbol.gameObject.SetActive(false);
        m_pool.Push(symbol);
    }
}
