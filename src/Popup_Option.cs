/*
 * Backs the options popup: a sound toggle kept in PlayerPrefs, a share button, and debug buttons.
 * The debug buttons change time scale, flip SlotDefine debug flags, clear saved data or pick a
 * payout table. The buttons that toggle or clear ask for OK/Cancel confirmation through a message
 * box and act only on OK inside the callback. The sound state is re-read from PlayerPrefs on every
 * access. SetSound_Button_State pushes it both to the two button objects and to iAudio.
 */
using UnityEngine;
using Gokit;
using GoKit;

public class Popup_Option : MonoBehaviour
{
    /// <summary>
    /// Sound is on unless the stored string equals bool.FalseString ("False"); a missing key or any
    /// other value counts as on. The setter stores value.ToString(), so the round trip matches.
    /// </summary>
    public static bool s_bSoundON { get{
            if (PlayerPrefs.HasKey("sound"))
            {
                string value = PlayerPrefs.GetString("sound");

                if (value.Equals(bool.FalseString))
                    return false;
            }

            return true;
        } 
        set {

            PlayerPrefs.SetString("sound", value.ToString()); } }

    public GameObject m_goSoundON;
    public GameObject m_goSoundOFF;

    void Start()
    {
        SetSound_Button_State();
    }

    public void SetSound_Button_State()
    {
        // If either object is unassigned, nothing is updated, including iAudio.
        if (null == m_goSoundON || null == m_goSoundOFF)
            return;

        if (s_bSoundON)
        {
            m_goSoundON.SetActive(true);
            m_goSoundOFF.SetActive(false);

            Debug.Log("Sound On");
        }
        else
        {
            m_goSoundON.SetActive(false);
            m_goSoundOFF.SetActive(true);

            Debug.Log("Sound Off");
        }

        if(null != iAudio.Instance)
            iAudio.Instance.SetActiveSound(s_bSoundON);
    }

    public void OnButtonSound()
    {
        // Flips the persisted value, then refreshes the buttons and audio from it.
        s_bSoundON = !s_bSoundON;
        SetSound_Button_State();
    }

    public void OnButtonShare()
    {
        if (EasyADS.Instance != null)
            EasyADS.Instance.PostText();
    }

    public void OnButtonFastMode_Debug()
    {
        // The flag flips only when OK is clicked; Cancel leaves it unchanged.
        SingletonLauncher<GoMessageBoxNGUI>.Instance.Open(GoMessageBoxNGUI.ButtonType.OKCancel, "Toogle FaseMode",
            delegate(GoMessageBoxNGUI.ClickResult clickresult)
            {
                if (clickresult == GoMessageBoxNGUI.ClickResult.OK)
                {
                    SlotDefine.DebugFastMode = !SlotDefine.DebugFastMode;
                }
            });
     
    }

    public void OnButtonNoneStopMode_Debug()
    {
        SingletonLauncher<GoMessageBoxNGUI>.Instance.Open(GoMessageBoxNGUI.ButtonType.OKCancel, "Toogle NoneStop Mode",
            delegate (GoMessageBoxNGUI.ClickResult clickresult)
        {
            if (clickresult == GoMessageBoxNGUI.ClickResult.OK)
            {
                SlotDefine.DebugNoneStop = !SlotDefine.DebugNoneStop;
            }
        });
    }

    public void OnButtonSpeed_X1_Debug()
    {
        // Time.timeScale speeds up every scaled-time update, including WaitForSeconds in
        // coroutines; the popup closes right away.
        Time.timeScale = 1.0f;
        Singleton<UI_Popup>.Instance.ClosePopup();
    }

    public void OnButtonSpeed_X2_Debug()
    {
        Time.timeScale = 2.0f;
        Singleton<UI_Popup>.Instance.ClosePopup();
    }

    public void OnButtonSpeed_X3_Debug()
    {
        Time.timeScale = 3.0f;
        Singleton<UI_Popup>.Instance.ClosePopup();
    }

    public void OnButtonSpeed_X4_Debug()
    {
        Time.timeScale = 4.0f;
        Singleton<UI_Popup>.Instance.ClosePopup();
    }

    public void OnButtonSpeed_X8_Debug()
    {
        Time.timeScale = 8.0f;
        Singleton<UI_Popup>.Instance.ClosePopup();
    }


    public void OnButtonClearSaveData_Debug()
    {
        SingletonLauncher<GoMessageBoxNGUI>.Instance.Open(GoMessageBoxNGUI.ButtonType.OKCancel, "Clear SaveTable",
            delegate(GoMessageBoxNGUI.ClickResult clickresult)
            {
                if (clickresult == GoMessageBoxNGUI.ClickResult.OK)
                {
                    // Deletes every PlayerPrefs key, including the sound and like-us flags. It
                    // then resets the in-memory save slot and the supplied key counter.
                    PlayerPrefs.DeleteAll();
                    JsonTable_SavePath<SaveSlotTable>.Instance.ClearTable();
                    Slot.g_iCurSuppliedKey = 0;
                }
            });


    }

    public void OnButtonFirstTable_Debug()
    {
        SingletonLauncher<GoMessageBoxNGUI>.Instance.Open(GoMessageBoxNGUI.ButtonType.OKCancel, "First PayOutTable",
            delegate (GoMessageBoxNGUI.ClickResult clickresult)
            {
                if (clickresult == GoMessageBoxNGUI.ClickResult.OK)
                {
                    // Runs only after OK; the table choice itself happens in Slot.
                    Slot.Instance.Debug_Select_FirstTable();
                }
            });
    }

    public void OnButtonSecondTable_Debug()
    {
        SingletonLauncher<GoMessageBoxNGUI>.Instance.Open(GoMessageBoxNGUI.ButtonType.OKCancel, "Second PayOutTable",
            delegate (GoMessageBoxNGUI.ClickResult clickresult)
            {
                if (clickresult == GoMessageBoxNGUI.ClickResult.OK)
                {
                    Slot.Instance.Debug_Select_SecontTable();
                }
            });
    }
}
