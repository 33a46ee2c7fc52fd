/*
 * Shows or hides the double-up button group. The group starts hidden, and pressing double-up
 * slides in the card game and hides the group again.
 */
using Gokit;
using UnityEngine;

public class UI_DoubleUpButtonGroup : Singleton<UI_DoubleUpButtonGroup>
{
    public GameObject m_root;
    
    public void SetActiveButtonGrp(bool bActive)
    {
        m_root.SetActive(bActive);
    }

    public void OnButtonDoubleUpGame()
    {
        Singleton<UI_DoubleUpMode>.Instance.SetActiveDoubleMode(true);
        SetActiveButtonGrp(false);
    }

    private void Start()
    {
        SetActiveButtonGrp(false);
    }
}
