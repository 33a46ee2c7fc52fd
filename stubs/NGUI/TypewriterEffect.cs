// Stand-in for NGUI (the UI kit): plain components, not NGUI. Reveals the label's text a few characters a second.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    private bool m_active = true;
    private float m_progress;
    private int m_shown;
    private UILabel m_label;

    public bool isActive
    {
        get { return m_active; }
    }

    // Characters shown so far (the whole text once finished).
    public int ShownChars
    {
        get
        {
            int length = Label == null ? 0 : Label.text.Length;
            return m_active ? System.Math.Min(m_shown, length) : length;
        }
    }

    public string ShownText
    {
        get { return Label == null ? "" : Label.text.Substring(0, ShownChars); }
    }

    private UILabel Label
    {
        get
        {
            if (m_label == null)
            {
                m_label = GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    public void ResetToBeginning()
    {
        m_active = true;
        m_progress = 0f;
        m_shown = 0;
    }

    public void Finish()
    {
        m_active = false;
        m_shown = Label == null ? 0 : Label.text.Length;
    }

    private void OnEnable()
    {
        ResetToBeginning();
    }

    private void Update()
    {
        if (!m_active)
        {
            return;
        }
        m_progress += Time.deltaTime * System.Math.Max(0, charsPerSecond);
        m_shown = (int)m_progress;
        if (Label == null || m_shown >= Label.text.Length)
        {
            Finish();
        }
    }
}
