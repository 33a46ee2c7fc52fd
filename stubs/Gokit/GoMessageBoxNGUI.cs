// Stand-in for Gokit (the game toolkit): plain helpers, not Gokit. The message box on the screen, with OK / Cancel buttons.
using System;
using UnityEngine;

namespace GoKit
{
    public class GoMessageBoxNGUI : MonoBehaviour
    {
        public enum ButtonType
        {
            OK,
            OKCancel
        }

        public enum ClickResult
        {
            OK,
            Cancel
        }

        private bool m_open;
        private string m_text = "";
        private Action<ClickResult> m_callback;
        private UIButton m_ok;
        private UIButton m_cancel;

        public bool IsOpen
        {
            get { return m_open && this != null; }
        }

        public string Text
        {
            get { return m_text; }
        }

        // Shows the box; a box already open is replaced (its callback is dropped).
        public void Open(ButtonType type, string text, Action<ClickResult> callback)
        {
            m_text = text ?? "";
            m_callback = callback;
            m_open = true;
            m_ok = Button(m_ok, "OK");
            m_ok.onClick = () => Close(ClickResult.OK);
            m_ok.gameObject.SetActive(true);
            if (type == ButtonType.OKCancel)
            {
                m_cancel = Button(m_cancel, "Cancel");
                m_cancel.onClick = () => Close(ClickResult.Cancel);
                m_cancel.gameObject.SetActive(true);
            }
            else if (m_cancel != null)
            {
                m_cancel.gameObject.SetActive(false);
            }
            gameObject.SetActive(true);
        }

        private UIButton Button(UIButton existing, string name)
        {
            if (existing != null)
            {
                existing.enabled = true;
                existing.isEnabled = true;
                return existing;
            }
            GameObject child = new GameObject(name);
            child.transform.SetParent(transform, false);
            return child.AddComponent<UIButton>();
        }

        private void Close(ClickResult result)
        {
            if (!m_open)
            {
                return;
            }
            Action<ClickResult> callback = m_callback;
            m_callback = null;
            m_open = false;
            gameObject.SetActive(false);
            if (callback != null)
            {
                callback(result);
            }
        }
    }
}
