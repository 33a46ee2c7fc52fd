/*
 * One shop entry that shows the value and price set by Popup_Shop and starts a purchase through
 * EasyADS. On success it adds the value to the saved credits, saves, closes the popup and opens
 * the result popup with the same value.
 */
using UnityEngine;
using Gokit;

public class Popup_Shop_Content : MonoBehaviour
{
    public string m_id;
    public UILabel m_label_value;
    public UILabel m_label_price;

    public ulong m_value = 0;
    public string m_price = string.Empty;

    public void SetPrice(string price)
    {
        m_price = price;
        m_label_price.text = m_price;
    }
    public void SetValue(ulong value)
    {
        m_value = value;
        m_label_value.text = m_value.ToString("#,##0");
    }

    public void OnButtonBuy()
    {
        if (EasyADS.Instance != null)
        {
            // An empty price skips the purchase entirely, with no failure callback.
            if (string.IsNullOrEmpty(m_price) == false)
            {
                EasyADS.Instance.DoPurchase(m_id, (r) =>
                {
                    if (r)
                    {
                        ComplutePurchase();
                    }
                    else
                    {
                        FailedPurchase();
                    }
                });
            }
        }
        else
        {
            FailedPurchase();
        }
    }

    void FailedPurchase()
    {

    }

    void ComplutePurchase()
    {
        JsonTable_SavePath<SaveSlotTable>.Instance.IncreaseCredits(m_value);
        if (JsonTable_SavePath<SaveSlotTable>.Instance != null)
            JsonTable_SavePath<SaveSlotTable>.Instance.SaveTable();

        Singleton<UI_Popup>.Instance.ClosePopup();

        // The result popup reads this static field in OnEnable, so it must be set before
        // OpenPopup.
        Popup_Shop_Result.m_result = m_value;
        Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.Shop_Result);
    }
}
