/*
 * Fills two info labels. The release label shows a build tag taken from the pay table id, followed
 * by the app version. The debug label shows the current pay table name and a message, which can be
 * typed out. The debug label starts hidden, and only dev mode shows it, and only outside free
 * spins.
 */
using Gokit;
using UnityEngine;

public class UI_LabelInfo : Singleton<UI_LabelInfo>
{
    public UILabel labelInfo_Debug;
    public UILabel labelInfo_Release;
    private TypewriterEffect labelInfo_DebugFX;

    private void Awake()
    {
		labelInfo_Debug.gameObject.SetActive(false);
        labelInfo_DebugFX = labelInfo_Debug.gameObject.GetComponent<TypewriterEffect>();
    }

    public void SetLabelInfo_Release(string table_id)
    {
        // The tag is picked by substring, checking test@ first. For example, an id containing
        // live@ gives "L." followed by Application.version.
        if (table_id.Contains("test@"))  {
            labelInfo_Release.text = "Test.";
        }
        else if (table_id.Contains("live@")) {
            labelInfo_Release.text = "L.";
        }
        else {
            labelInfo_Release.text = "C.";
        }

        labelInfo_Release.text += Application.version;
    }

    public void SetLabelInfo_Debug(string text, bool bEffect = false)
    {
        string table_text = "[";
        table_text += Singleton<Slot>.Instance.CurPayTableName();
        table_text += "]\n";
        table_text += text;

        if (bEffect == false) {
            labelInfo_Debug.text = table_text;
        }
        else {
            labelInfo_DebugFX.Finish();
            labelInfo_Debug.text = table_text;
            labelInfo_DebugFX.ResetToBeginning();
        }
        
        // The red check covers the whole text, pay table name included, so a table name containing
        // _B also turns the label red.
        if (labelInfo_Debug.text.Contains("_B"))  {
            labelInfo_Debug.color = Color.red;
        }
        else {
            labelInfo_Debug.color = Color.yellow;
        }
    }

    private void LateUpdate()
    {
        if (main.UsingDevMode == true) {
            if (Singleton<Slot>.Instance.eventFreeSpinMode.IsFreeSpinMode == true) {
                if (labelInfo_Debug.gameObject.activeSelf == true) {
                    labelInfo_Debug.gameObject.SetActive(false);
                }
            }
            else {
                if (labelInfo_Debug.gameObject.activeSelf == false) {
                    labelInfo_Debug.gameObject.SetActive(true);
                }
            }
        }
    }
}
