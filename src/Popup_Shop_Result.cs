/*
 * Shows the static m_result with thousands separators when enabled.
 */
using UnityEngine;

public class Popup_Shop_Result : MonoBehaviour
{
    public static ulong m_result = 0;

    public UILabel labelResult;

    void OnEnable()
    {
        labelResult.text = m_result.ToString("#,##0");
    }
}
