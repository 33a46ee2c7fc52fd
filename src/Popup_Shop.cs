/*
 * Each time the shop popup is enabled, it logs the screen and copies value and price from
 * ShopTable into each content entry, looked up by the entry's id. An id missing from the table
 * leaves that entry unchanged.
 */
using UnityEngine;

public class Popup_Shop : MonoBehaviour
{

    public Popup_Shop_Content[] m_contents;

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        EasyADS.AnalyticsScreen("Popup_Shop");

        foreach (Popup_Shop_Content content in m_contents)
        {
            var table = ShopTable.GetTable(content.m_id);

            if (null != table)
            {
                content.SetValue(table.value);
                content.SetPrice(table.price);
            }
        }
    }

}
