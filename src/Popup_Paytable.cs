/*
 * On Start, writes the pay-line count from Slot into the paytable description label, if a label is
 * assigned.
 */
using UnityEngine;

public class Popup_Paytable : MonoBehaviour {

    public UILabel m_label_PayCount;

    // Use this for initialization
    void Start () {

        if (m_label_PayCount != null)
        {
            m_label_PayCount.text = string.Format("{0} lines, symbols must match left-to-right on active pay-lines to win", Slot.total_payline_count);
        }
	}

}
