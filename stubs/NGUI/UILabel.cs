// Stand-in for NGUI (the UI kit): plain components, not NGUI. A text label.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    private string m_text = "";

    public Color color = Color.white;

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }
}
