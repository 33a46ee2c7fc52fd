/*
 * Persistent player save slot whose counters are stored as strings and exposed through typed
 * properties that parse on each get and format on each set. Credit changes use checked arithmetic:
 * subtraction refuses to go below zero, and addition is capped at SlotDefine.MAX_CREDITS and saved
 * unless fast mode is on. The daily bonus is a timestamp two hours ahead, and the bonus becomes
 * available once the current time passes it.
 */
using System;
using UnityEngine;

public class SaveSlotTable : JsonTable_SavePath<SaveSlotTable>
{
    /// <summary>
    /// Values are strings, so a stored value that is not a valid number makes the matching property
    /// throw when parsed.
    /// </summary>
    public string m_curLevel = "1";
    public string m_exp = "0";
    public string m_curCredits = SlotDefine.INIT_CREDITS;
    public string m_maxCrdits = "0";
    public string m_totalSpinCount = "0";
    public string m_totalFreeSpinModeCount = "0";
    public string m_remainTutorialCount = "10";

    public string m_betIndex = "0";

    public bool m_IsFirstDoubleUp = true;
    public DateTime m_dailyBonusTime = DateTime.MinValue;

    [Newtonsoft.Json.JsonIgnore]
    public int CurLevel
    { get { return int.Parse(m_curLevel); } set { m_curLevel = value.ToString(); } }
    [Newtonsoft.Json.JsonIgnore]
    public ulong CurExp
    { get { return ulong.Parse(m_exp); } set { m_exp = value.ToString(); } }
    [Newtonsoft.Json.JsonIgnore]
    public ulong CurCredits
    { get { return ulong.Parse(m_curCredits); } set { m_curCredits = value.ToString(); } }

    [Newtonsoft.Json.JsonIgnore]
    public int BetIndex
    { get { return int.Parse(m_betIndex); } set { m_betIndex = value.ToString(); } }

    [Newtonsoft.Json.JsonIgnore]
    public ulong TotalSpinCount
    { get { return ulong.Parse(m_totalSpinCount); } set { m_totalSpinCount = value.ToString(); } }
    [Newtonsoft.Json.JsonIgnore]
    public int TotalFreeSpinModeCount
    { get { return int.Parse(m_totalFreeSpinModeCount); } set { m_totalFreeSpinModeCount = value.ToString(); } }

    [Newtonsoft.Json.JsonIgnore]
    public int RemainTutorialCount
    {
        get { return int.Parse(m_remainTutorialCount); }
        set
        {
            m_remainTutorialCount = value.ToString();
        }
    }

    public void ResetRemainTutorialCount()
    {
        // Range with int arguments excludes the upper bound, giving 20 to 30.
        RemainTutorialCount = UnityEngine.Random.Range(20, 31);
    }

    public void ClearTable()
    {
        Debug.LogWarning("세이브데이터를 초기화합니다");
        
        // Clears counters in memory only; m_betIndex, m_maxCrdits, m_IsFirstDoubleUp and
        // m_dailyBonusTime keep their values.
        m_curCredits = SlotDefine.INIT_CREDITS;
        CurLevel = 1;
        CurExp = 0;
        TotalSpinCount = 0;
        TotalFreeSpinModeCount = 0;
        RemainTutorialCount = 1;
    }

    public bool DecreaseCredits(ulong credits)
    {
        if (credits <= 0)
            return false;

        ulong my_credits = 0;
        try
        {
            // An amount larger than the balance overflows ulong, so the balance is left unchanged
            // and false is returned; for example, 500 - 1000 fails while 1000 - 1000 leaves 0.
            my_credits = checked(CurCredits - credits);
        }
        catch (OverflowException over)
        {
            Debug.LogWarningFormat("OverflowException DecreaseCredits - {0}", over);
            return false;
        }

        CurCredits = my_credits;
        return true;
    }

    public ulong IncreaseCredits(ulong win)
    {
        if (win <= 0)
            return 0;

        ulong my_credits = 0;
        try
        {
            my_credits = checked(CurCredits + win);
        }
        catch (OverflowException over)
        {
            Debug.LogWarningFormat("OverflowException IncreaseCredits - {0}", over);
            // Overflow saturates to ulong.MaxValue, which the cap below then lowers to
            // MAX_CREDITS.
            my_credits = ulong.MaxValue ;
        }

        if (my_credits >= SlotDefine.MAX_CREDITS)
        {
            Debug.LogError("크레딧 최대치 초과:" + my_credits);
            my_credits = SlotDefine.MAX_CREDITS;
        }

        CurCredits = my_credits;

        if (false == SlotDefine.DebugFastMode)
        {
            SaveTable();
        }

        // Returns the requested win, not the amount actually added after capping.
        return win;
    }

    public void IncreaseSpinCount()
    {
        ulong my_spinCount = 0;
        try{
            my_spinCount = checked(TotalSpinCount + 1);
        }
        catch (OverflowException over)
        {
            Debug.LogWarningFormat("OverflowException IncreaseSpinCount - {0}", over);
            my_spinCount = ulong.MaxValue;
        }
        TotalSpinCount = my_spinCount;
    }

    public void ResetTime_DailyBonusGame()
    {
        m_dailyBonusTime = DateTime.Now + TimeSpan.FromHours(2.0f);
        Save();
    }

    public bool DailyBonusGame()
    {
        // The first check with no stored time starts the two-hour timer and grants the bonus.
        if (DateTime.MinValue == m_dailyBonusTime)
        {
            ResetTime_DailyBonusGame();
            return true;
        }

        DateTime t = m_dailyBonusTime;
        DateTime now = DateTime.Now;

        //지난 날짜 일때
        if (now > t)
            return true;

        return false;
    }

    public string RemainTime_DailyBounsGame()
    {
        DateTime t = m_dailyBonusTime;
        DateTime now = DateTime.Now;

        TimeSpan timer = TimeSpan.FromTicks(0);
        // A time already past shows 0h:0m:0s. Hours is only the hours component, so a span of a
        // day or more loses its whole days.
        if (t > now)
            timer = t - now;

        return string.Format( "{0}h:{1}m:{2}s", timer.Hours, timer.Minutes, timer.Seconds);
    }

    bool isSaving = false;
    public void SaveTable()
    {
        // The flag makes SaveTable return early if it is entered again while Save is still
        // running.
        if (isSaving)
            return;

        isSaving = true;

        Save();

        isSaving = false;
    }
}
