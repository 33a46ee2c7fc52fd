/*
 * Opens the shop popup when the button is pressed, if UI_Popup exists.
 */
using UnityEngine;
using Gokit;

public class Popup_Shop_Alarm : MonoBehaviour
{
    public void OnButtonShop()
    {
        if (null != UI_Popup.Instance)
            UI_Popup.Instance.OpenPopup(UI_Popup.PopupState.Shop);
    }
}
