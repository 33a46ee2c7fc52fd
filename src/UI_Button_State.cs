/*
 * Every frame, enables or disables one bet button from the slot and level state. All bet buttons
 * are off while a spin or auto-spin runs. bet_prev locks at the minimum bet, and bet_next and
 * bet_max lock at the maximum bet.
 */
using Gokit;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UI_Button_State : MonoBehaviour
{
    public ButonType m_type = ButonType.none;

    private UIButton m_button;
    private UISprite m_sprite;

    public enum ButonType
    {
        none = 0,
        bet_prev = 1,
        bet_next = 2,
        bet_max = 3,
    }

    private void Start()
    {
        m_button = this.gameObject.GetComponent<UIButton>();
        m_sprite = this.gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// Runs after the other updates and re-applies the state from scratch each frame. A button of
    /// type none skips every check and ends up enabled.
    /// </summary>
    private void LateUpdate()
    {
        if (Singleton<Slot>.Instance == null)
            return; 

        if (Singleton<Slot>.Instance.IsReadyToSlotMachine == false)
            return;

        if (Singleton<Slot>.Instance.IsPlayingSlotMachine == true || Singleton<Slot>.Instance.IsAutoSpin == true)     // off when slot machine is running
        {
            m_button.isEnabled = false;
            return;
        }

        if (m_type == ButonType.bet_prev)
        {
            if (Singleton<LevelManager>.Instance.IsMinBet == true)
            {
                m_button.isEnabled = false;
                // The lock sprite replaces the arrow sprite. The arrow comes back on the first
                // frame the limit no longer holds.
                m_sprite.spriteName = "bot_buton_bet_lock";
                return;
            }

            m_sprite.spriteName = "bot_buton_bet_prev";
        }
        else if (m_type == ButonType.bet_next)
        {
            if (Singleton<LevelManager>.Instance.IsMaxBet == true)
            {
                m_button.isEnabled = false;
                m_sprite.spriteName = "bot_buton_bet_lock";
                return;
            }

            m_sprite.spriteName = "bot_buton_bet_next";
        }
        else if (m_type == ButonType.bet_max)
        {
            // bet_max only switches between enabled and disabled, and its sprite never changes.
            if (Singleton<LevelManager>.Instance.IsMaxBet == true)
            {
                m_button.isEnabled = false;
                return;
            }
        }

        m_button.isEnabled = true;
    }

}
