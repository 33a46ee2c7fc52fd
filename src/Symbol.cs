/*
 * One reel symbol: InitSymbol binds a SymbolInfo (data) and a SymbolState (visuals) and resets
 * grid and motion state. DoMove is then called repeatedly (it scales by Time.deltaTime) to slide
 * the transform toward a target y, recording the symbol's row through StopLine. When a step no
 * longer changes y, DoStop marks result-window symbols as stopped, starts the bounce tween and
 * counts scatters for escalating stop sounds. While the bounce runs, IsTweenEvent makes DoMove
 * ignore calls. Rows of a tall symbol are hidden followers linked to a head, and every state
 * change on a follower is redirected to that head.
 */
using System;
using UnityEngine;
using Gokit;
using DG.Tweening;

// 심볼에 대한 이팩트 및 변경

[Serializable]
public class Symbol : MonoBehaviour
{
    /// <summary>
    /// These accessors read _info without a null check (only GetSymoblSkill has one), so they throw
    /// before InitSymbol or after OnDestroySymbol.
    /// </summary>
    public string GetName { get { return _info.m_symbol_name.ToString(); } }
    public string GetAnyGroup { get { return _info.m_anygroup; } }
    public SymbolInfo.SymbolName GetSymbolName { get { return _info.m_symbol_name; } }
    public SymbolInfo.TYPE GetSymbolType { get { return _info.m_type; } }
    public SymbolInfo.SKILL GetSymoblSkill
    {
        get
        {
            if (_info == null)
            {
                Debug.LogError("null _info");
                return SymbolInfo.SKILL.none;
            }
            return _info.m_skill;
        }
    }
    public SymbolInfo.Height GetHeight { get { return _info.m_height; } }
    public bool IsWildSymbol
    {
        get { return (_info.m_wildPoint != SymbolInfo.WILD_POINT.none); }
    }
    public bool IsSkillSymbol
    {
        get { return (_info.m_skill != SymbolInfo.SKILL.none); }
    }
    /// <summary>
    /// none is reported as 1 rather than 0; any other value is the enum's integer, e.g. x10 gives
    /// 10.
    /// </summary>
    public int GetWildPoint
    {
        get
        {
            if (_info.m_wildPoint == SymbolInfo.WILD_POINT.none)
                return (int)SymbolInfo.WILD_POINT.x1;
            return (int)_info.m_wildPoint;
        }
    }
    public bool IsExpendWild
    {
        get { return (_info.m_WildExpend); }
    }
    public bool IsFreezingReel
    {
        get { return (_info.m_FreezingReel); }
    }
    public bool IsOnlyOne
    {
        get { return _info.m_OnlyOne; }
    }
    public bool IsAllowWild
    {
        get { return _info.m_AllowWild; }
    }

    /// <summary>
    /// A SymbolInfo left at its default m_wildPoint of x1 counts as wild here; only none makes a
    /// symbol non-wild.
    /// </summary>
    public bool IsBasicSymbol
    {
        get { return (_info.m_type == SymbolInfo.TYPE.basic && !IsWildSymbol && !IsSkillSymbol); }
    }

    SymbolInfo _info;
    SymbolState _state;

    public Transform _transform { get; set; }
    public Vector3 _position { get; protected set; }

    /// <summary>
    /// The y before the latest DoMove step; equality with _position.y means the last step did not
    /// move, which is how a stop is detected.
    /// </summary>
    float oldPostionY = 0.0f;
    
    public Symbol m_LinkSymbol;
    /// <summary>
    /// Self-reference set by InitSymbol and cleared by OnDestroySymbol, so a follower's
    /// IsLinkSymbol turns false once its head is torn down.
    /// </summary>
    Symbol m_instance;

    /// <summary>
    /// Lerp weight for the spin-up; it grows from 0 and is reset on init and on stop.
    /// </summary>
    public float m_accelerator { get; set; }

    bool IsTweenEvent { get; set; }

    public string Debug_SymbolName = string.Empty;
    public int LINE_X = -1;
    public int LINE_Y = -1;
    /// <summary>
    /// Row relative to the first result row, e.g. RESULT_BEGIN_LINE 2 and LINE_Y 3 give 1; -1 while
    /// the symbol has no row.
    /// </summary>
    int StopViewLine
    {
        get
        {
            if (LINE_Y == -1) return (-1);

            return (LINE_Y - UI_SlotFrame.BOX(LINE_X).RESULT_BEGIN_LINE);
        }
    }
    /// <summary>
    /// -99 marks a symbol never placed; rows above the result window give negative values too.
    /// </summary>
    public int pay_y = -99;

    public bool IsPreStopedSymbol
    {
        get
        {
            return (oldPostionY == _position.y);
        }
    }

    public bool IsStopedSymbol
    {
        get
        {
            return (oldPostionY == _position.y && !IsTweenEvent);
        }
    }

    void Awake()
    {
        _transform = transform;
    }

    public void OnDestroySymbol()
    {
        m_instance = null;
        _info = null;
        _state = null;
    }

    /// <summary>
    /// Takes the current localPosition as the start of motion, so the transform must be placed
    /// before this call. m_LinkSymbol is cleared before SetSymbolState so the normal state goes to
    /// this symbol's own SymbolState.
    /// </summary>
    public void InitSymbol(SymbolState state, SymbolInfo info)
    {
        m_instance = this;

        _info = info;
        _state = state;

        Debug_SymbolName = info.m_symbol_name.ToString();
        _position = _transform.localPosition;
        oldPostionY = _position.y;
        m_accelerator = 0;
        IsTweenEvent = false;
        LINE_X = -1;
        LINE_Y = -1;
        pay_y = -99;

        m_LinkSymbol = null;
        m_CountLink = 0;

        _state.SetSprite(_info.m_sprite);
        // 기본모드는 항상 노말
        SetSymbolState(SymbolState.eState.normal);
    }

    /// <summary>
    /// For reels moving up the row is mirrored, e.g. TOTAL_LINE_COUNT 6 and y 1 store 4; a negative
    /// x or y is stored unmirrored.
    /// </summary>
    public void StopLine(int x, int y)
    {
        if (x >= 0 && y >= 0)
        {
            int totalLine = UI_SlotFrame.BOX(x).TOTAL_LINE_COUNT;
            // 심볼이 멈추는 위치가 역순이므로, 역순으로 뒤집어서 계산
            if (UI_SlotFrame.BOX(x).m_moveDir == ReelBox.eMOVE_DIR.up)
                y = (totalLine - 1) - y;
        }
        LINE_X = x;
        LINE_Y = y;
        // 결과라인에서의 페이라인 y 인덱스
        pay_y = StopViewLine;
    }
    /// <summary>
    /// Unlike StopLine there is no mirroring, because the coordinates come from a symbol that
    /// already holds them.
    /// </summary>
    public void CopyLine(int x, int y)
    {
        LINE_X = x;
        LINE_Y = y;
        pay_y = StopViewLine;
    }
    public PayLineIndex GetSymbolIndex()
    {
        return (new PayLineIndex(LINE_Y, LINE_X));
    }
    /// <summary>
    /// True only for pay_y in [0, RESULT_LINE_COUNT), so the -99 and -1 markers and rows outside
    /// the window are excluded.
    /// </summary>
    public bool IsResultSymbol
    {
        get
        {
            var box = UI_SlotFrame.BOX(LINE_X);
            if (box == null) return false;

            if (pay_y >= 0 && pay_y < box.RESULT_LINE_COUNT)
                return true;
            return false;
        }
    }

    #region 심볼 상태 변경
    /// <summary>
    /// The this != null check uses Unity's equality, so a destroyed symbol does not touch its
    /// state.
    /// </summary>
    void SetState(SymbolState.eState state, Color color)
    {
        if (IsLinkSymbol)
            m_LinkSymbol._state.ToggleObject(state, color);
        else if (this != null)
            _state.ToggleObject(state, color);
    }

    public void SetSymbolState(SymbolState.eState state)
    {
        SetState(state, Color.white);
    }

    public void WinEventBegin(Color color)
    {
        SetState(SymbolState.eState.win, color);
    }

    public void WinEventEnd()
    {
        SetSymbolState(SymbolState.eState.normal);
    }
    #endregion

    /// <summary>
    /// Hides the follower so only the head renders the tall symbol.
    /// </summary>
    public void SetLinkSymbol(Symbol link)
    {
        m_LinkSymbol = link;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// How many more followers come after this one in the same chain; SymbolList.SetLinkSymbol sets
    /// it.
    /// </summary>
    public int m_CountLink { get; set; }
    public bool IsLinkSymbol
    {
        get { return (m_LinkSymbol != null && m_LinkSymbol.m_instance != null); }
    }
    #region 심볼의 스핀시 보여지는 효과
    void OnCompleteSpinEvent()
    {
        IsTweenEvent = false;
    }

    /// <summary>
    /// IsTweenEvent is raised first so DoMove stays idle until OnCompleteSpinEvent. In Tetris mode
    /// the symbol is punched 0.1 units for 0.5 s. Otherwise it overshoots by 20% of SpacingY in the
    /// travel direction and returns, each half of StopTweenTimer, with the second tween delayed by
    /// the first: a timer of 0.4 gives 0.2 s out and 0.2 s back.
    /// </summary>
    public void SpinEventEnd()
    {
        IsTweenEvent = true;
        if (SlotDefine.Instance.m_gameMode == SlotDefine.GameMode.TetrisMode)
        {
            var pos = 0.1f;
            var timer = 0.5f;
            if (UI_SlotFrame.BOX(LINE_X).m_moveDir == ReelBox.eMOVE_DIR.down)
                _transform.DOPunchPosition(new Vector3(0, -pos, 0), timer, 10, 1, false).OnComplete(OnCompleteSpinEvent);
            else
                _transform.DOPunchPosition(new Vector3(0, pos, 0), timer, 10, 1, false).OnComplete(OnCompleteSpinEvent);
            return;
        }

        float offset = UI_SlotFrame.BOX(LINE_X).SpacingY * 0.2f;
        float timing = SlotDefine.Instance.StopTweenTimer * 0.5f;

        if (UI_SlotFrame.BOX(LINE_X).m_moveDir == ReelBox.eMOVE_DIR.down)
        {
            _transform.DOLocalMoveY(_position.y - offset, timing, false).SetEase(SlotDefine.Instance.StopTweenBegin);
            _transform.DOLocalMoveY(_position.y, timing, false).SetDelay(timing).SetEase(SlotDefine.Instance.StopTweenEnd).OnComplete(OnCompleteSpinEvent);
        }
        else
        {
            _transform.DOLocalMoveY(_position.y + offset, timing, false).SetEase(SlotDefine.Instance.StopTweenBegin);
            _transform.DOLocalMoveY(_position.y, timing, false).SetDelay(timing).SetEase(SlotDefine.Instance.StopTweenEnd).OnComplete(OnCompleteSpinEvent);
        }


    }
    #endregion

    #region 스핀 움직임(WaitStop에서 사용됨)
    /// <summary>
    /// Trace: the step that reaches the target still moved, so the next call clamps again, sees no
    /// movement and calls DoStop. The bounce then blocks calls, and afterwards the early return
    /// below stops a second DoStop. In fast mode the snap leaves old and new y equal, so no DoStop
    /// and no bounce happen.
    /// </summary>
    public void DoMove(float targetY, int x, int y, float speed, float accelTimer)
    {
        // 멈춰있을때는 무시
        // 스탑 이벤트 후에는 무시
        if (IsTweenEvent)
            return;

        // 목표 지점에 도달했음에도 화면에 보여지지 않는다면
        if (oldPostionY == targetY && IsPreStopedSymbol)
        {
            return;
        }

        StopLine(x, y);

        if (SlotDefine.DebugFastMode)
        {
            _position = new Vector3(_position.x, targetY, _position.z);
            oldPostionY = _position.y;
            _transform.localPosition = _position;
            return;
        }

        float position_y = _position.y;
        float add = 0.0f;
        if (accelTimer > 0.0f)
        {
            // m_accelerator reaches 1 after accelTimer seconds (Lerp clamps beyond); with
            // accelTimer 0.5 at 60 fps the first frame moves about 3.3% of full speed.
            float accelTime = 1.0f / accelTimer;
            m_accelerator = m_accelerator + ((Time.deltaTime) * accelTime);
    
            add = Mathf.Lerp(0, (Time.deltaTime) * speed, m_accelerator);

        }
        else
            add = (Time.deltaTime) * speed;

        // 화면이 아래서 위로
        if (UI_SlotFrame.BOX(x).m_moveDir == ReelBox.eMOVE_DIR.down)
        {
            // 움직일 Y값이 타겟보다 내려가면
            position_y -= add;
            if (position_y < targetY)
            {
                // 멈추는 Y값은 타겟
                position_y = targetY;
            }
        }
        else
        {
            // 화면이 위서 아래로
            // 움직일 Y값이 타겟보다 올라가면
            position_y += add;
            if (position_y > targetY)
            {
                // 멈추는 Y값은 타겟
                position_y = targetY;
            }
        }

        oldPostionY = _position.y;
        _position = new Vector3(_position.x, position_y, _position.z);
        _transform.localPosition = _position;

        
        // 결과값 지점의 y 위치에 도달하면
        if (oldPostionY == _position.y)
        {
            DoStop();
        }
    }
    #endregion

    /// <summary>
    /// The scatter counter on Slot.Reel is shared by all reels and grows even without an iAudio
    /// instance; counts of five and above reuse one clip. Followers are skipped, so a tall scatter
    /// counts once.
    /// </summary>
    void DoStop()
    {
        if (IsResultSymbol)
            SetSymbolState(SymbolState.eState.stop);

        m_accelerator = 0;
        SpinEventEnd();

        // 마지막 scatter 심볼 멈춤음악
        if (IsResultSymbol && GetSymbolType == SymbolInfo.TYPE.scatter && !IsLinkSymbol)
        {
            Slot.Reel.m_Count_Scatter++;
            if (Singleton<iAudio>.Instance != null)
            {
                if (Slot.Reel.m_Count_Scatter == 1)
                    AudioController.Play("reel_stop_scatter1");
                else if (Slot.Reel.m_Count_Scatter == 2)
                    AudioController.Play("reel_stop_scatter2");
                else if (Slot.Reel.m_Count_Scatter == 3)
                    AudioController.Play("reel_stop_scatter3");
                else if (Slot.Reel.m_Count_Scatter == 4)
                    AudioController.Play("reel_stop_scatter4");
                else
                    AudioController.Play("reel_stop_scatter5");
            }
        }
    }

}
