/*
 * Records in PlayerPrefs that the like button was pressed. IsCompleteLikeUs checks only that the
 * key exists, not what value it holds.
 */
using UnityEngine;
using Gokit;

public class Popup_LikeUs : MonoBehaviour
{

    static string hashKey = "LikeUs";

    public static bool IsCompleteLikeUs()
    {
        if (PlayerPrefs.HasKey(hashKey))
        {
            return true;
        }
        return false;
    }

    public void OnButtonLikeUs()
    {
        if ( EasyADS.Instance != null)
        {
            EasyADS.Instance.OpenUrl();
        }

        PlayerPrefs.SetString(hashKey, "true");
        Singleton<UI_Popup>.Instance.ClosePopup();
    }
}
