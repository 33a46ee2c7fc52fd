// Stand-in for NGUI (the UI kit): plain components, not NGUI. Reveals the label's text a few characters a second.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    private bool m_active = true;
    private float m_progress;
    private UILabel m_label;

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
    }

    public void Finish()
    {
        m_active = false;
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
        if (Label == null || (int)m_progress >= Label.text.Length)
        {
            Finish();
        }
    }
}
