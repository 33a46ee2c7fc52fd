/*
 * Tracks player level progression against a level table: it loads the table once, derives the
 * current level's bet, reward and experience threshold from the saved current level, and drives
 * the HUD level slider. AccumulateExp turns the total bet into experience at one point per 1000
 * and starts a UtilTimer count-up from the old value to the new one. It reports whether the
 * threshold is reached, after which BeginEvent consumes the threshold, shows the level-up popup,
 * pays the reward, increments the level and reanimates the slider. The bet index is kept between 0
 * and the current row's max. All persistent values live in the saved slot table singleton.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelManager : Gokit.Singleton<LevelManager>
{
	/// <summary>
	/// Created lazily by CreateTable; the static table getters read its Instance list through the
	/// singleton.
	/// </summary>
	LevelTables m_level_table;

	/// <summary>
	/// Reset to false by LoadTable and set to true only inside the cur_level_table getter once
	/// CurLevel runs past the table.
	/// </summary>
	public bool IsMaxLevel { get; protected set; }
	Action<ulong> callback;
	/// <summary>
	/// Fetched from the same GameObject in Awake; UpdateExp needs it, so Awake must run before any
	/// experience update.
	/// </summary>
	UtilTimer utilTimer;
	void Awake()
	{
		utilTimer = GetComponent<UtilTimer>();
	}
	/// <summary>
	/// Builds the table only when none exists, so a second call returns true without reading the
	/// new text.
	/// </summary>
	public bool CreateTable(string text)
	{
		if( null == m_level_table )
		{
			m_level_table = new LevelTables();
			if ( null == m_level_table.Load(text) )
				return false;
		}
		return true;
	}

	/// <summary>
	/// Sets the slider directly from saved experience with no count-up animation.
	/// </summary>
	public bool LoadTable(SlotResource resources)
	{
        IsMaxLevel = false;

		if ( false == CreateTable(resources.m_LevelTable.text) )
			return false;

		Gokit.Singleton<UI_HUD>.Instance.sliderLevel.value = ProgressExp( JsonTable_SavePath<SaveSlotTable>.Instance.CurExp );
		return true;
	}

    /// <summary>
    /// If a count-up is still running, the slider jumps to the new start value and that count-up
    /// stops, so two animations never overlap.
    /// </summary>
    void UpdateExp(ulong from, ulong add)
    {
        // Without a HUD no animation starts, but callers still update the saved experience.
        if( null == Gokit.Singleton<UI_HUD>.Instance )
            return;

        callback = SetProgressExp;
        if (utilTimer.IsCountUp)
        {
            Gokit.Singleton<UI_HUD>.Instance.sliderLevel.value = ProgressExp( from );
            utilTimer.StopCountUp();
        }

        object[] args = new object[5];
        args[0] = from;
        args[1] = from + add;
        args[2] = 0.6f;
        args[3] = 0.2f;
        args[4] = callback;
        utilTimer.StartCountUp(args);
    }

	/// <summary>
	/// 현재 레벨 경험치 진도율
	/// </summary>
	public float ProgressExp(ulong exp)
	{
		// Returns 0 whenever saved CurExp is 0, whatever exp is passed; otherwise clamps at 1.
		// Example: threshold 500, exp 250 gives 0.5, exp 600 gives 1.0.
		if( JsonTable_SavePath<SaveSlotTable>.Instance.CurExp == 0 )
			return 0.0f;

		if( exp >= cur_level_table.exp )
			return 1.0f;

		return (float)exp / (float)cur_level_table.exp;
	}

	void SetProgressExp(ulong result)
	{
        // Unlike ProgressExp there is no clamp and no zero check here.
        float ratio = (float)result / (float)cur_level_table.exp;
		Gokit.Singleton<UI_HUD>.Instance.sliderLevel.value = ratio;
    }

	/// <summary>
	/// CurLevel is 1-based (cur_level_table subtracts one), so index CurLevel is the row after the
	/// current one; past the end the last row is returned. CurLevel 0 or less logs and returns
	/// null.
	/// </summary>
	public static LevelTables next_level_table
	{
		get
		{
			int idx = JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel;
			if ( idx <= 0 )
			{
				Debug.LogError("Out of Bound:" + JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel);
				return null;
			}

			if ( idx >= Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance.Count )
			{
				return Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance[Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance.Count - 1];
			}

			return Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance[idx];
		}
	}
	
	/// <summary>
	/// Level 1 maps to row 0. Example: 50 rows and CurLevel 51 gives index 50, which sets
	/// IsMaxLevel and returns row 49. Returns null before the table exists, and callers such as
	/// Reward dereference the result.
	/// </summary>
	public static LevelTables cur_level_table
	{
		get
		{
			if ( null == Gokit.Singleton<LevelManager>.Instance.m_level_table )
				return null;

			int idx = JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel;
			idx = idx - 1;
			if ( idx < 0 )
			{
				Debug.LogError("Out of Bound:" + JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel);
				return null;
			}
			
			if ( idx >= Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance.Count )
			{
				Gokit.Singleton<LevelManager>.Instance.IsMaxLevel = true;
				return Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance[Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance.Count - 1];
			}

			return Gokit.Singleton<LevelManager>.Instance.m_level_table.Instance[idx];
		}
	}

	public int Reward
	{
		get
		{
			return cur_level_table.reward;
		}
	}

	public ulong Bet
	{
		get
		{
			return cur_level_table.bet;
		}
	}

	public ulong NextLevel_MaxBet
	{
		get
		{
			return (ulong)Slot.total_payline_count * next_level_table.max_bet;
		}
	}

	/// <summary>
	/// Uses the row's bet times the payline count; BetIndex does not enter here.
	/// </summary>
	public ulong totalBet
	{
		get
		{
			return (ulong)Slot.total_payline_count * Bet;
		}
	}

	public bool IsMinBet
	{
		get 
		{
			if( JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex == 0 )
				return true;
			return false;
		}
	}
	/// <summary>
	/// The row's max is the largest allowed BetIndex, inclusive.
	/// </summary>
	public bool IsMaxBet
	{
		get 
		{
			if( JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex >= cur_level_table.max )
				return true;
			return false;
		}
	}

    /// <summary>
    /// Decrement first, then clamp at 0.
    /// </summary>
    public void OnButton_PrevBet()
    {
        --JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex;

        if( JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex < 0 )
        	JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex = 0;
    }

    public void OnButton_NextBet()
    {
        ++JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex;

        if( JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex > cur_level_table.max )
            JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex = cur_level_table.max;
    }

    public void OnButton_MaxBet()
    {
    	JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex = cur_level_table.max;
    }

    /// <summary>
    /// Runs only from level 40 up and only if the like popup is not already completed, then waits
    /// frame by frame until the popup closes.
    /// </summary>
    public IEnumerator DoLikeUs()
    {
    	if( Popup_LikeUs.IsCompleteLikeUs() )
    		yield break;

        int lv = JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel;
        if ( lv >= 40 )
    	{
            Gokit.Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.LikeUs);
    		while(true)
    		{
    			if ( false == Gokit.Singleton<UI_Popup>.Instance.IsOpenPopup )
    				break;

    			yield return new WaitForEndOfFrame();
    		}
        }
    }

    /// <summary>
    /// Example: totalBet 25,000 gives 25 points; CurExp 480 with threshold 500 makes 505 and
    /// returns true. Integer division drops remainders, so 2,500 gives 2. Below 1000 it logs and
    /// returns false without changing experience.
    /// </summary>
    public bool AccumulateExp()
	{
        if (totalBet < 1000)
        {
            Debug.LogError("Failed UpdateExp totalBet < 1000");
            return false;
        }

        ulong cal = totalBet / 1000;
        bool IsCompleteExp = false;

        ulong result = JsonTable_SavePath<SaveSlotTable>.Instance.CurExp + cal;
        if (result >= cur_level_table.exp)
            IsCompleteExp = true;
        
        //셋팅하기전에 연출을위해 UpdateExp 함수 호출
        UpdateExp(JsonTable_SavePath<SaveSlotTable>.Instance.CurExp, cal);
       
        JsonTable_SavePath<SaveSlotTable>.Instance.CurExp = result;
        return IsCompleteExp;
    }

	/// <summary>
	/// The carry-over reads cur_level_table.exp before CurLevel is incremented, so it subtracts the
	/// threshold of the level just completed. Example: CurExp 505, threshold 500 keeps 5; exactly
	/// 500 keeps 0.
	/// </summary>
	public IEnumerator BeginEvent()
	{
		////////////////////////////////////////////////////////////////////////
		// Warning : CurExp 교체, EventLevelUp 판정 순서 바꾸지 말것!
        if (JsonTable_SavePath<SaveSlotTable>.Instance.CurExp > cur_level_table.exp)
            JsonTable_SavePath<SaveSlotTable>.Instance.CurExp = JsonTable_SavePath<SaveSlotTable>.Instance.CurExp - cur_level_table.exp;
        else
			JsonTable_SavePath<SaveSlotTable>.Instance.CurExp = 0;
        
        // 팝업 노출 (레벨업 Light FX)
        if( null != Gokit.Singleton<UI_Popup>.Instance &&
            false == SlotDefine.DebugFastMode &&
            false == SlotDefine.DebugNoneStop )
        {
	        // The sound plays only when the audio singleton exists; the popup opens regardless.
	        if( Gokit.Singleton<iAudio>.Instance != null )
	        	AudioController.Play("levelup");

            Gokit.Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.levelup);
			// The popup may close itself; if it is still open after 2 seconds of frame time it is
			// closed here.
			float duration = 2.0f;
			while(true)
			{
				if ( false == Gokit.Singleton<UI_Popup>.Instance.IsOpenPopup )
					break;

				duration -= Time.deltaTime;
				if ( duration <= 0.0f )
				{
					Gokit.Singleton<UI_Popup>.Instance.ClosePopup();
					break;
				}

				yield return new WaitForEndOfFrame();
			}
		}

        // 레벨업 보상 
		JsonTable_SavePath<SaveSlotTable>.Instance.IncreaseCredits((ulong)Reward);
        // Reward on the line above was read before this increment, so it comes from the completed
        // level's row; the payout table and slider below use the new level.
        JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel++;

        Gokit.Singleton<Slot>.Instance.ChangePayOutTalbe();

        // Animates from 0 up to the carried-over experience.
        UpdateExp(0, JsonTable_SavePath<SaveSlotTable>.Instance.CurExp);

        // Fast debug mode skips the one-second pause.
        if( false == SlotDefine.DebugFastMode )
	        yield return new WaitForSeconds(1.0f);
	}
}
