/*
 * Drives one reel column through the Stop, Spin, Break and Stop-or-Freezing states. DoStartSpin
 * launches DoSpining, which each frame cuts symbols past the dead line, adds one while the reel is
 * short of lines, counts down CurRemainSpinCount and moves the symbols. Once the count reaches
 * zero and all symbols are pre-stopped it starts DoStopSpin. DoStopSpin waits for every line to
 * stop, extends the spins of later reels while a scatter is awaited, and may freeze the reel based
 * on its result symbols. Line counts, positions and direction all come from the ReelBox at
 * m_ReelIndex via UI_SlotFrame.BOX. Freezing reels count as stopped and are left alone by
 * ResetReel and DoWaitingSpin.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Reel : SymbolList
{
	/// <summary>
	/// Public, so other code may set it directly; Lock and UnLock do so without touching the FX.
	/// </summary>
	public ReelState	m_reelState;
	
	public enum ReelState
	{
		Stop = 0,
		Spin,
		Break,
		Freezing,
	}
	public ReelState CurState{ get{ return m_reelState;} }

	public Vector3      m_SaveLightFramePos = new Vector3();
	public Vector3      m_SaveFreezFramePos = new Vector3();

    /// <summary>
    /// The free-spin flag and supplied result are cached for AddSymbol during a spin and cleared in
    /// DoStopSpin.
    /// </summary>
    bool                m_bFreeSpinMode;
    List<int>           m_suppliedResult;
    /// <summary>
    /// Counts successful AddSymbol calls since ResetReel; CanSnap compares it with
    /// REMAIN_COUNT_MIN.
    /// </summary>
    int                 m_add_symbol_count;

    bool IsLastReel{ get { return m_ReelIndex == Slot.Reel.TotalCountReel - 1; } }
    /// <summary>
    /// Is -1 after ResetReel; DoSpining never decrements a negative count, so the reel keeps adding
    /// symbols until another caller assigns a count.
    /// </summary>
    public int CurRemainSpinCount{ get; set; }
    public bool IsStoped
    {
        get
        {
            return ( m_reelState == ReelState.Stop || m_reelState == ReelState.Freezing );
        }
    }

    /// <summary>
    /// A Freezing reel keeps its state here, so a frozen reel stays locked across resets.
    /// </summary>
    public void ResetReel()
    {
        ResetSymbolStateAll();
        ResetSymbolList();

        CurRemainSpinCount = -1;
        m_add_symbol_count = 0;

        if( m_reelState != ReelState.Freezing )
            m_reelState = ReelState.Stop;
    }

    /// <summary>
    /// Example: index 3 names the object "Reel 03".
    /// </summary>
    public void Init(Transform parent, int reel_index )
    {
    	ResetReel();

		m_ReelIndex = reel_index;

		gameObject.name = string.Format( "Reel {0:D2}", reel_index );
	}

    /// <summary>
    /// The target x comes from the box's screen position; fast mode jumps there, otherwise it
    /// tweens over one second.
    /// </summary>
    public void DoMoveReel()
    {
        Vector3 toPos = new Vector3( UI_SlotFrame.BOX(m_ReelIndex).ReelBoxPositon.x, 0f, 0f );

        if( SlotDefine.DebugFastMode )
            transform.position = toPos;
        else
            transform.DOMoveX( toPos.x, 1.0f, false ).SetEase(SlotDefine.Instance.MoveReelTween);
    }
    
    void PlaySound_SpinStop()
    {
        if( null == Gokit.Singleton<iAudio>.Instance )
            return;

        AudioController.Play("reel_stop");
    }

    /// <summary>
    /// True once stopped or once at least REMAIN_COUNT_MIN symbols were added; with the ReelBox
    /// defaults that minimum is 4.
    /// </summary>
    public bool CanSnap
    {
        get
        {
            if( IsStoped == true )
                return true;

            if( m_add_symbol_count >= UI_SlotFrame.BOX(m_ReelIndex).REMAIN_COUNT_MIN )
                return true;

            return false;
        }
    }
    
    /// <summary>
    /// Doubles the shared SPIN_SPEED, which every reel reads, and caps the remaining count so at
    /// most REMAIN_COUNT_MIN more symbols are counted down. Tetris mode ignores snaps.
    /// </summary>
    public void Snap()
    {
        if( SlotDefine.Instance.m_gameMode == SlotDefine.GameMode.TetrisMode )
            return;

        SlotDefine.Instance.SPIN_SPEED = Slot.resources.Spin_Speed * 2;

        if( CurRemainSpinCount > UI_SlotFrame.BOX(m_ReelIndex).REMAIN_COUNT_MIN )
            CurRemainSpinCount = UI_SlotFrame.BOX(m_ReelIndex).REMAIN_COUNT_MIN;
    }

    /// <summary>
    /// Only a Stop reel starts; Spin, Break and Freezing return false.
    /// </summary>
    public bool DoStartSpin( bool bFreeSpinMode, List<int> suppliedResult = null )
    {
		if ( m_reelState != ReelState.Stop )
			return false;

		m_reelState = ReelState.Spin;

        StartCoroutine( DoSpining(bFreeSpinMode, suppliedResult) );
        return true;
    }

    public static bool IsResultRemainCount(int _reel_index, int _remain_count)
    {
        int RemainCount = _remain_count;
        
        ReelBox box = UI_SlotFrame.BOX(_reel_index);
        if( box.m_moveDir == ReelBox.eMOVE_DIR.down )
            RemainCount = box.TOTAL_LINE_COUNT - 1 - _remain_count;

        if( RemainCount < box.RESULT_BEGIN_LINE || RemainCount > box.RESULT_END_LINE )
            return false;
        return true;
    }

    /// <summary>
    /// Every one of TOTAL_LINE_COUNT lines must hold a pre-stopped symbol; an empty line makes this
    /// false.
    /// </summary>
    public bool IsPreStopAll()
    {
        int count = 0;
        for( int i = 0; i < UI_SlotFrame.BOX(m_ReelIndex).TOTAL_LINE_COUNT; ++i )
        {
            Symbol symbol = GetLineToSymbol(i);
            if( null != symbol && symbol.IsPreStopedSymbol == true )
                ++count;
        }
        return ( count == UI_SlotFrame.BOX(m_ReelIndex).TOTAL_LINE_COUNT );
    }

    /// <summary>
    /// Same rule as IsPreStopAll but with fully stopped symbols.
    /// </summary>
    public bool IsStopAll()
    {
        int count = 0;
        for( int i = 0; i < UI_SlotFrame.BOX(m_ReelIndex).TOTAL_LINE_COUNT; ++i )
        {
            Symbol symbol = GetLineToSymbol(i);
            if( null != symbol && symbol.IsStopedSymbol == true )
                ++count;
        }
        return ( count == UI_SlotFrame.BOX(m_ReelIndex).TOTAL_LINE_COUNT );
    }

    public IEnumerator DoSpining(bool bFreeSpinMode, List<int> suppliedResult)
    {
        m_bFreeSpinMode = bFreeSpinMode;
        m_suppliedResult = suppliedResult;
        
        while(true)
        {
            // At zero the loop only waits for pre-stop; no symbols are cut or added.
            if( CurRemainSpinCount == 0 )
            {
                if( IsPreStopAll() == true )
                {
                    StartCoroutine( DoStopSpin() );
                    break;
                }
            }
            else
            {
                float deadLine = UI_SlotFrame.BOX(m_ReelIndex).DeadLine();
                // At most one symbol is added per frame, and only when cutting left the reel short
                // of lines. The count is decremented before AddSymbol, so the result test sees the
                // new value.
                CutSymbol(deadLine);

                if( SymbolCount < UI_SlotFrame.BOX(m_ReelIndex).TOTAL_LINE_COUNT )
                {
                    if( CurRemainSpinCount > 0 )
                        CurRemainSpinCount--;

                    if ( AddSymbol(Slot.Reel.TotalCountReel, m_ReelIndex, IsResultRemainCount(m_ReelIndex, CurRemainSpinCount), m_bFreeSpinMode, m_suppliedResult))
                        m_add_symbol_count++;
                    else
                        Debug.LogError("Failed AddSymbol");
                }
            }

            // A nonzero free-spin speed overrides the base speed; otherwise waiting for a scatter
            // multiplies it, e.g. 10 becomes 15.
            float speed = SlotDefine.Instance.SPIN_SPEED;
            if( bFreeSpinMode && SlotDefine.Instance.FREESPIN_SPEED != 0 )
                speed = SlotDefine.Instance.FREESPIN_SPEED;
            else if ( Slot.Reel.IsWaitingScatter == true )
                speed *= 1.5f;

            // Tetris mode moves symbols independently; the other modes join followers to the first
            // symbol's accelerator.
            if( SlotDefine.Instance.m_gameMode == SlotDefine.GameMode.TetrisMode )
                DoMoveSymbols( speed, 1f, false );
            else
                DoMoveSymbols( speed, 0.4f, true );

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// The loop stops at the first later reel that is not Freezing; if all are Freezing, reel holds
    /// the last one, which is why its state is checked again below. On the last reel it stays null
    /// and nothing happens.
    /// </summary>
    public void DoWaitingSpin()
    {
        Reel reel = null;
        for( int i = m_ReelIndex + 1; i < Slot.Reel.TotalCountReel; ++i )
        {
            reel = Slot.Reel.GetReel(i);
            if( null != reel && reel.m_reelState != ReelState.Freezing )
                break;
        }
        if( null == reel )
            return;

        if ( Slot.Reel.IsWaitingScatter == true )
        {
            if( reel.CurState != ReelState.Freezing )
                UI_SlotFrame.BOX(reel.m_ReelIndex).SetLightFX(true);

            // In ExpendWild mode the sound is skipped when the reel found is the last one.
            if( SlotDefine.Instance.m_gameMode != SlotDefine.GameMode.ExpendWild ||
                ( SlotDefine.Instance.m_gameMode == SlotDefine.GameMode.ExpendWild && !reel.IsLastReel ) )
            {
                if( null != Gokit.Singleton<iAudio>.Instance )
                {
                    if( false == AudioController.IsPlaying("reel_more_spin") )
                        AudioController.Play("reel_more_spin");
                }
            }

            // Each later reel that is still counting and not Freezing gets this box's WAIT_COUNT
            // extra spins.
            for ( int i = m_ReelIndex + 1; i < Slot.Reel.TotalCountReel; ++i )
            {
                reel = Slot.Reel.GetReel(i);
                if ( null != reel && reel.m_reelState != ReelState.Freezing && reel.CurRemainSpinCount != 0 )
                {
                    reel.ResetSymbolList();
                    reel.CurRemainSpinCount += UI_SlotFrame.BOX(m_ReelIndex).WAIT_COUNT;
                }
            }
        }
    }

    public void Lock()
    {
        m_reelState = ReelState.Freezing;
    }
    public void UnLock()
    {
        m_reelState = ReelState.Stop;
    }

    /// <summary>
    /// Waits one second before entering Freezing unless fast mode is on.
    /// </summary>
    public IEnumerator BeginFreezing()
    {
        // alpha로 돌려 봤으나 alpha값이 2개의 같은 frame이 겹쳐지면서 
        // 배경을 지나는 리듬이 투명한 손잡이처럼 보이는 건 단번에 해결할 수 없어 frame setActive로 대체했음
        UI_SlotFrame.BOX(m_ReelIndex).SetFreezFX(true);

        if( false == SlotDefine.DebugFastMode )
	        yield return new WaitForSeconds(1f);
        
        m_reelState = ReelState.Freezing;
    }
    public void EndFreezing()
    {
        UI_SlotFrame.BOX(m_ReelIndex).SetFreezFX(false);
        m_reelState = ReelState.Stop;
    }

    /// <summary>
    /// A second call while in Break logs and exits. The later reels are extended before this reel
    /// waits for its own symbols to settle.
    /// </summary>
    IEnumerator DoStopSpin()
    {
        if ( m_reelState == ReelState.Break )
        {
            Debug.LogError("Is Already DoStop");
            yield break;
        }

        m_reelState = ReelState.Break;
        m_bFreeSpinMode = false;
        m_suppliedResult = null;

        UI_SlotFrame.BOX(m_ReelIndex).SetLightFX( false );

        PlaySound_SpinStop();
        DoWaitingSpin();

        while(true)
        {
            if( IsStopAll() == true )
                break;

            yield return new WaitForEndOfFrame();
        }

        for( int i = 0; i < SymbolCount; ++i )
        {
            Symbol symbol = GetLineToSymbol(i);
            // Freezing needs a result symbol on a freezing reel that is not a link symbol, with
            // pay_y at least height minus one (h4 needs exactly 3); each matching symbol runs
            // BeginFreezing again.
            if( symbol.IsResultSymbol && symbol.IsFreezingReel && false == symbol.IsLinkSymbol )
            {
                if( symbol.GetHeight == SymbolInfo.Height.h1 )
                {
                    yield return BeginFreezing();
                }
                else if( symbol.GetHeight == SymbolInfo.Height.h2 && symbol.pay_y >= 1 )
                {
                    yield return BeginFreezing();
                }
                else if( symbol.GetHeight == SymbolInfo.Height.h3 && symbol.pay_y >= 2 )
                {
                    yield return BeginFreezing();
                }
                else if( symbol.GetHeight == SymbolInfo.Height.h4 && symbol.pay_y == 3 )
                {
                    yield return BeginFreezing();
                }
            }
        }

        // Freezing here can only come from BeginFreezing, so an unfrozen reel returns to Stop.
        if( m_reelState != ReelState.Freezing )
            m_reelState = ReelState.Stop;
    }

    /// <summary>
    /// The first symbol heads for the dead line; each later one targets the previous symbol's
    /// current y plus SpacingY times the direction sign. Example: moving down, spacing 140 and
    /// previous y 200 give 340.
    /// </summary>
    public void DoMoveSymbols( float speed, float accelTimer = 0f, bool joint = true )
    {
        for( int i = 0; i < SymbolCount; ++i )
        {
            float toY = 0;
            Symbol _symbol = GetSymbol(i);
            if (null == _symbol)
                continue;

            if (_symbol == FirstSymbol )
            {
                toY = UI_SlotFrame.BOX(m_ReelIndex).DeadLine();
                _symbol.DoMove(toY, m_ReelIndex, i, speed, accelTimer);
            }
            else
            {
                Symbol prevSymbol = GetSymbol(i - 1);

                if (null == prevSymbol )
                    continue;

                float dir = (int)UI_SlotFrame.BOX(m_ReelIndex).m_moveDir;
                toY = prevSymbol._position.y + (UI_SlotFrame.BOX(m_ReelIndex).SpacingY * dir);

                if ( joint == true )
                    _symbol.m_accelerator = FirstSymbol.m_accelerator;
                
                _symbol.DoMove(toY, m_ReelIndex, i, speed, accelTimer);
            }
        }
    }

    /// <summary>
    /// Only a stopped reel is refilled, and only with non-result symbols.
    /// </summary>
    public void BeginFillSymbols()
    {
    	if ( false == IsStoped )
    		return;

        int emptyCount = UI_SlotFrame.BOX(m_ReelIndex).TOTAL_LINE_COUNT - SymbolCount;
        for( int i = 0; i < emptyCount; ++i )
            AddSymbol( Slot.Reel.TotalCountReel, m_ReelIndex, false, false, null );
    }
}
