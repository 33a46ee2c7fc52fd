using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot machine's texts (level, symbol, pay line, pay out and supplied tables) and its symbols.
/// </summary>
public class SlotResource : MonoBehaviour
{
    public TextAsset m_LevelTable;
    public TextAsset m_SymbolTable;
    public TextAsset m_PayLineTable;
    public TextAsset m_SuppliedTable;
    /// <summary>
    /// Each text is one pay table, keyed by symbol name; the asset's name is the table's id.
    /// </summary>
    public TextAsset[] m_PayOutTables;

    public float Spin_Speed = 2400.0f;

    Dictionary<SymbolInfo.SymbolName, SymbolInfo> m_symbols;

    /// <summary>
    /// An unknown name logs an error and gives null.
    /// </summary>
    public SymbolInfo FindSymbolPack(SymbolInfo.SymbolName symbolName)
    {
        if (null == m_symbols)
        {
            m_symbols = new Dictionary<SymbolInfo.SymbolName, SymbolInfo>();
            var list = JsonTable<List<SymbolInfo>>.Parse(m_SymbolTable.text);
            if (null != list)
            {
                foreach (SymbolInfo info in list)
                    m_symbols[info.m_symbol_name] = info;
            }
        }

        SymbolInfo pack;
        if (false == m_symbols.TryGetValue(symbolName, out pack))
        {
            Debug.LogErrorFormat("Not Found Symbol : {0}", symbolName);
            return null;
        }
        return pack;
    }
}
