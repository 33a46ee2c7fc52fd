/*
 * Runs the double-up card game that follows a win. BeginGame takes each spin's win and sums it
 * across free spins. PlayGame bets that pending total on black or red: a win doubles it and a loss
 * clears it. Outcomes come from tryChance's win countdown, and the card shown is picked afterwards
 * to match. EndGame and DoCashOut credit the total and reset the round, and IsPlaying and
 * IsCashOut stop these coroutines from overlapping.
 */
using System;
using System.Collections;
using DG.Tweening;
using Gokit;
using UnityEngine;
using Random = UnityEngine.Random;

public class UI_DoubleUpMode : Singleton<UI_DoubleUpMode>
{
    public UILabel labelWin;
    
    public GameObject m_goCardGame;
    public GameObject m_goBackCard;
    public GameObject m_goAniCard;
    
    /// <summary>
    /// The pending win, not yet added to credits.
    /// </summary>
    private ulong m_total_win = 0;
    private int m_win_count = 0;
    /// <summary>
    /// Remaining wins before the next loss. The value -1 makes the first tryChance call, from
    /// Start, roll a fresh count.
    /// </summary>
    private int m_win_chance = -1;
    private int multiply = 2;

    private bool m_bIsFreeSpinMode = false;
    
    private UtilTimer utilTimer;
    public UIButton m_goCashOut;
    private Action<ulong> callback;

    public ulong TotalWin
    {
        get { return m_total_win; }
    }

    public bool IsPlaying { get; set; }

    private bool IsCashOut { get; set; }

    private void Awake()
    {
        utilTimer = this.GetComponent<UtilTimer>();
        m_goCardGame.transform.localPosition = new Vector3(1000, m_goCardGame.transform.localPosition.y, m_goCardGame.transform.localPosition.z);
    }

    private void Start()
    {
        CloseCard();
        tryChance();
        SetLabelTotalWin(0);
        SetActiveDoubleMode(false);
    }

    private bool m_IsActiveDoubleMode = false;
    /// <summary>
    /// Slides the card panel in to x 0 or out to x 1000 over 0.5 s with DOTween. Because of
    /// m_IsActiveDoubleMode, a call for the state the panel is already in does nothing, so a slide
    /// never restarts halfway.
    /// </summary>
    public void SetActiveDoubleMode(bool bActive)
    {
        if (bActive == true) {
            if (m_IsActiveDoubleMode == false) {
                m_IsActiveDoubleMode = true;
                m_goCardGame.transform.localPosition = new Vector3(1000, m_goCardGame.transform.localPosition.y, m_goCardGame.transform.localPosition.z);
                m_goCardGame.transform.DOLocalMoveX(0, 0.5f);
            }
        }
        else {
            if (m_IsActiveDoubleMode == true) {
                m_IsActiveDoubleMode = false;
                m_goCardGame.transform.localPosition = new Vector3(0, m_goCardGame.transform.localPosition.y, m_goCardGame.transform.localPosition.z);
                m_goCardGame.transform.DOLocalMoveX(1000, 0.5f);
            }
        }
    }

    public void OnButtonBlack()
    {
        if (Singleton<UI_DoubleUpMode>.Instance.IsPlaying == true)
            return;

        StartCoroutine(PlayGame(1));
    }

    public void OnButtonRed()
    {
        if (Singleton<UI_DoubleUpMode>.Instance.IsPlaying == true)
            return;

        StartCoroutine(PlayGame(2));
    }

    public void CloseCard()
    {
        m_goAniCard.SetActive(false);
        m_goBackCard.SetActive(true);
    }

    /// <summary>
    /// cardNum 0 and 1 are black cards and 2 and 3 are red, matching how PlayGame picks them. Any
    /// other number plays no animation.
    /// </summary>
    public void OpenCard(int cardNum)
    {
        if (Singleton<iAudio>.Instance != null) {
            AudioController.Play("card_flip");
        }

        m_goBackCard.SetActive(false);
        m_goAniCard.SetActive(true);

        Animator ani = m_goAniCard.GetComponent<Animator>();
        if (cardNum == 0)
            ani.Play("Card Animation1");
        else if (cardNum == 1)
            ani.Play("Card Animation2");
        else if (cardNum == 2)
            ani.Play("Card Animation3");
        else if (cardNum == 3)
            ani.Play("Card Animation4");
    }

    public void SetLabelTotalWin(ulong result)
    {
        labelWin.text = result.ToString("#,##0");
    }

    IEnumerator MoveCoinFX(int max)
    {
        int count = 0;
        while (count < max) {
            count++;
            FXManagerUI.Instance.CreateFx(3, Vector3.zero, 2.0f, 0.0f, null, null, true);
            yield return new WaitForSeconds(0.06f);
        }
    }

    public void DoCashOutNow()
    {
        StartCoroutine(DoCashOut(0));
    }

    IEnumerator IncreaseCredits(ulong win, bool delay)
    {
        if (delay == true) {
            yield return new WaitForSeconds(1.5f);
        }

        JsonTable_SavePath<SaveSlotTable>.Instance.IncreaseCredits(win);
    }

    IEnumerator DoCashOut(float delayTimer)
    {
        if (IsCashOut == true) {
            Debug.LogError("Already DoCashOut");
            yield break;
        }

        IsCashOut = true;
        
        if (m_total_win > 0)
        {
            if (delayTimer > 0.0f)
            {
                yield return new WaitForSeconds(delayTimer);
                // The coin-effect count is the win in multiples of the total bet, clamped to 5–30.
                // A win of 1,200 at a bet of 100 gives 12 coins, and a win of 100 gives 5.
                int power = (int) (m_total_win / Singleton<LevelManager>.Instance.totalBet);
                if (power > 30)
                    power = 30;
                else if (power < 5)
                    power = 5;

                if (Singleton<iAudio>.Instance != null) {
                    AudioController.Play("coin_counter");
                }

                StartCoroutine(MoveCoinFX(power));
                // m_total_win is passed by value, so clearing it at the end of this method does
                // not change the amount credited after the 1.5 s wait.
                StartCoroutine(IncreaseCredits(m_total_win, true));
            }
            else {
                StartCoroutine(IncreaseCredits(m_total_win, false));
            }

            if (utilTimer.IsCountUp == true)
            {
                SetLabelTotalWin(m_total_win);
                utilTimer.StopCountUp();
            }

            callback = SetLabelTotalWin;
            object[] parms = {m_total_win, (ulong) 0, 0.6f, 0.0f, callback};
            utilTimer.StartCountUp(parms);
        }
        else
        {
            SetLabelTotalWin(0);
        }

        m_total_win = 0;
        m_win_count = 0;
        IsCashOut = false;
    }

    /// <summary>
    /// Hides the double-up buttons, slides the card game away and closes the card. Outside
    /// free-spin mode the pending total is then cashed out. During free spins it is left to keep
    /// adding up.
    /// </summary>
    public IEnumerator EndGame(float delayTimer)
    {
        Singleton<UI_DoubleUpButtonGroup>.Instance.SetActiveButtonGrp(false);

        SetActiveDoubleMode(false);
        CloseCard();

        if (m_bIsFreeSpinMode == false) {
            yield return DoCashOut(delayTimer);
        }
    }

    /// <summary>
    /// Entered on the first free spin, when the triggering win is already in m_total_win; that
    /// amount is cashed out after 0.2 s. From then on, m_bIsFreeSpinMode makes BeginGame add each
    /// win instead of replacing the total.
    /// </summary>
    private void BeginFreeSpinMode(ulong win)
    {
        m_bIsFreeSpinMode = true;
        StartCoroutine(DoCashOut(0.2f));
        SetLabelTotalWin(m_total_win);
    }

    private void PlayFreeSpinMode(ulong win)
    {
        SetLabelTotalWin(m_total_win);
    }

    /// <summary>
    /// Puts the free-spin total in Popup_Win_FreeSpin's static field before opening that popup,
    /// because its OnEnable reads the field. It then waits frame by frame until the popup closes.
    /// With DebugNoneStop set, it closes the popup itself after 1 s.
    /// </summary>
    private IEnumerator EndFreeSpinMode(ulong win)
    {
        m_bIsFreeSpinMode = false;
        SetLabelTotalWin(m_total_win);

        if (null != Singleton<UI_Popup>.Instance) {
            if (m_total_win > 0) {
                Popup_Win_FreeSpin.s_total_win = m_total_win;
                Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.freespinWin);
                if (Singleton<iAudio>.Instance != null) {
                    AudioController.Play("freespin_result");
                }

                while (true) {
                    if (Singleton<UI_Popup>.Instance.IsOpenPopup == false) {
                        break;
                    }
                    else {
                        if (SlotDefine.DebugNoneStop == true) {
                            yield return new WaitForSeconds(1.0f);
                            Singleton<UI_Popup>.Instance.ClosePopup();
                            break;
                        }
                        else {
                            yield return new WaitForEndOfFrame();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Outside free spins a spin's win replaces the pending total, and inside them it is added. The
    /// spin that ends free-spin mode adds its win and waits for the results popup. After a manual
    /// spin with a total above zero, the double-up buttons appear.
    /// </summary>
    public IEnumerator BeginGame(bool bAutoSpin, bool bFreeSpinMode, bool bMaxBet, ulong win)
    {
        CloseCard();

        if (bFreeSpinMode == true) { 
            if (m_bIsFreeSpinMode == false) {
                m_total_win = win;
                BeginFreeSpinMode(win);
            }
            else {
                m_total_win += win;
                PlayFreeSpinMode(win);
            }
        }
        else {
            if (m_bIsFreeSpinMode == false) {
                m_total_win = win;
            }
            else {
                m_total_win += win;
                yield return EndFreeSpinMode(win);
            }

            if (bAutoSpin == false)
            {
                m_win_count = 0;
                if (m_total_win > 0 && bAutoSpin == false)
                {
                    Singleton<UI_DoubleUpButtonGroup>.Instance.SetActiveButtonGrp(true);
                }
            }
        }
        
        SetLabelTotalWin(m_total_win);
    }

    public void OnButtonCashOut()
    {
        StartCoroutine(EndGame(0.2f));
    }

    private bool tryChance()
    {
        // A countdown of guaranteed wins. At zero or below the call is a loss and a new count is
        // rolled; otherwise it is a win and the count drops by one. With a roll of 3, the next
        // three calls win (3→2, 2→1, 1→0) and the fourth loses. A random value of 90 or more sets
        // the count to 0, so the next call loses too. The exception is the first such roll ever,
        // tracked by the FirstDoubleUp key, which gives 5.
        if (m_win_chance <= 0) {
            uint rand = RNGManager.getRandomRange(pRNGs.RngMersenneTwister, 0, 100);
            if (rand < 90) {
                m_win_chance = (int) RNGManager.getRandomRange(pRNGs.RngMersenneTwister, 1, 7);
            }
            else {
                m_win_chance = 0;

                if (PlayerPrefs.HasKey("FirstDoubleUp") == false) {
                    PlayerPrefs.SetString("FirstDoubleUp", "true");
                    m_win_chance = 5;
                }
            }

            Debug.LogWarningFormat("double win chance start - {0}", m_win_chance);
            return false;
        }
        else {
            m_win_chance--;
        }

        Debug.LogFormat("double win chance - {0}", m_win_chance);
        return true;
    }

    public IEnumerator PlayGame(int selectCard)
    {
        if (IsPlaying == true)
            yield break;

        IsPlaying = true;
        m_goCashOut.enabled = false;
        CloseCard();
        // The saved first-attempt flag overrides tryChance's result, so the first double-up always
        // wins.
        bool win = tryChance();

        if (JsonTable_SavePath<SaveSlotTable>.Instance.m_IsFirstDoubleUp == true)
        {
            // 최초 더블 시도
            JsonTable_SavePath<SaveSlotTable>.Instance.m_IsFirstDoubleUp = false;
            win = true;

            Debug.Log("[LOG] 더블업 최초시도 WIN");
        }

        EasyADS.AnalyticsMsg("DOUBLEUP_TRY");

        // The outcome is fixed before the card is drawn, with selectCard 1 meaning black and 2
        // meaning red. Unity's integer Random.Range leaves out its maximum, so 0–1 gives a black
        // card and 2–3 a red one.
        if (win == true)
        {
            if (selectCard == 1) {
                OpenCard(Random.Range(0, 2));   // black
            }
            else {
                OpenCard(Random.Range(2, 4));  // red
            }
        }
        else
        {
            if (selectCard == 1)
            {
                OpenCard(Random.Range(2, 4));  // red
            }
            else
            {
                OpenCard(Random.Range(0, 2));   // black
            }
        }

        if (win == true) {

            yield return new WaitForSeconds(0.6f);

            if (Singleton<iAudio>.Instance != null) {
                AudioController.Play("doubleup_win");
            }

            yield return new WaitForSeconds(0.4f);
            m_win_count++;
            GameObject goFX = null;
            yield return FXManagerUI.Instance.WaitCreateFx(4, Vector3.zero, -1.0f, 0.0f, delegate(GameObject r) { goFX = r; }, null, true);
            yield return new WaitForSeconds(2.0f);
            if (goFX != null) {
                GameObject.Destroy(goFX);
            }

            m_total_win *= (ulong) multiply;
        } else {
            if (Singleton<iAudio>.Instance != null) {
                AudioController.Play("doubleup_lose");
            }
            yield return new WaitForSeconds(1.5f);
            m_win_count = 0;
            m_total_win = 0;
            // The total is already zero, so EndGame's cash-out only writes 0 to the label and
            // resets the round. It runs as its own coroutine while this one finishes cleaning up.
            StartCoroutine(EndGame(0));
        }

        CloseCard();
        m_goCashOut.enabled = true;
        IsPlaying = false;
        SetLabelTotalWin(m_total_win);
    }
}
