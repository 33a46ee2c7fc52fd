/*
 * Describes one reel column as a stack of Box children: extra top lines, visible lines and extra
 * bottom lines, with a block of result lines starting at the bottom extras. It also runs in edit
 * mode; InitBoxs adds or trims Box children to TOTAL_LINE_COUNT, spaces them SYMBOL_SPACING apart,
 * colours result lines red and records SpacingY. Reel reads DeadLine, REMAIN_COUNT_MIN and the
 * symbol positions, and GetSymbolToPosition reverses the index for upward movement so index 0 is
 * always the dead line. The spin count properties add values from SlotDefine.Instance.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ReelBox : MonoBehaviour
{
	/// <summary>
	/// The values serve as a sign: Reel multiplies SpacingY by it to place each symbol after the
	/// previous one.
	/// </summary>
	public enum eMOVE_DIR
	{
		up = -1,
		down = 1,
	};

	public GameObject m_goPositionBox;
	public GameObject m_goLightFrame;
	public GameObject m_goFreezFrame;
	public GameObject m_goWaitFrame;

    public float SYMBOL_SPACING = 140;
	public int EXTRA_TOP_COUNT = 1;
	public int VIEW_LINE_COUNT = 3;
	public int EXTRA_BOTTOM_COUNT = 1;

    /// <summary>
    /// With the defaults, result lines run from 1 to 3.
    /// </summary>
    public int RESULT_BEGIN_LINE{ get { return EXTRA_BOTTOM_COUNT; } }
    public int RESULT_LINE_COUNT = 3;
    public int RESULT_END_LINE{ get { return EXTRA_BOTTOM_COUNT + RESULT_LINE_COUNT - 1; } }

    public eMOVE_DIR m_moveDir = eMOVE_DIR.down;
    /// <summary>
    /// Defaults give 1 + 3 + 1 = 5 lines.
    /// </summary>
    public int TOTAL_LINE_COUNT { get { return EXTRA_BOTTOM_COUNT + VIEW_LINE_COUNT + EXTRA_TOP_COUNT; } }
    public int SPIN_COUNT{ get { return REMAIN_COUNT_MIN + SlotDefine.Instance.START_COUNT_ADD; } }
    public int NEXT_COUNT{ get { return SlotDefine.Instance.NEXT_COUNT_ADD; } }
    public int WAIT_COUNT{ get { return SlotDefine.Instance.WAIT_COUNT_ADD; } }
    /// <summary>
    /// Counts the lines a symbol crosses before the far edge: top plus visible when moving down,
    /// visible plus bottom when moving up; 4 with the defaults.
    /// </summary>
    public int REMAIN_COUNT_MIN
    {
		get { 
			if( m_moveDir == eMOVE_DIR.down )
				return EXTRA_TOP_COUNT + VIEW_LINE_COUNT; 
			return VIEW_LINE_COUNT + EXTRA_BOTTOM_COUNT;
		}
	}
    
    public bool ShowBox		= true;
    List<Box>				m_BoxCache;
    
    /// <summary>
    /// True after the line counts change and before InitBoxs has matched the children to them.
    /// </summary>
    bool IsInvalid
    {
        get
        {
            if ( m_BoxCache == null || m_BoxCache.Count == 0 || m_BoxCache.Count != TOTAL_LINE_COUNT )
                return true;

            return false;
        }
    }

    /// <summary>
    /// m_BoxCache is null until CreateBoxs runs, so Count and the position getters need InitBoxs
    /// first.
    /// </summary>
    public int Count{ get { return m_BoxCache.Count; } }
    public float SpacingY{ get; protected set; }
    /// <summary>
    /// Distance between boxes 0 and 1; 0 while the cache is invalid.
    /// </summary>
    float CalculatorSpacingY()
    {
        if (IsInvalid || m_BoxCache.Count < 2)
            return 0;

        float from = GetBoxToPosition(0).y;
        float to = GetBoxToPosition(1).y;
        float sp = Mathf.Abs(from - to);
        return sp;
    }
    public Vector3 ReelBoxPositon{ get{ return Box.ToScreenPos(transform.position); }}
    // 인게임에서 사용할 포지션
    public Vector3 GetSymbolToPosition(int idx)
    {
        if (idx < 0 || idx >= Count)
        {
            Debug.LogError("Out of Bound:" + idx);
            return Vector3.zero;
        }

        if (m_moveDir == eMOVE_DIR.down)
            return m_BoxCache[idx].toPosition;
        
            return m_BoxCache[m_BoxCache.Count - 1 - idx].toPosition;
    }

    public Vector3 GetBoxToPosition(int idx)
    { 
        if (idx < 0 || idx >= Count)
        {
            Debug.LogError("Out of Bound:" + idx);
            return Vector3.zero;
        }

        return m_BoxCache[idx].toPosition;
    }

    // Gizmo로 그려줄 포지션
    public Vector3 GetDrawLinePosition(int idx)
    {
        if (idx < 0 || idx >= Count)
        {
            Debug.LogError("Out of Bound:" + idx);
            return Vector3.zero;
        }

        return Box.ToScreenPos(m_BoxCache[idx].transform.position);
    }

    /// <summary>
    /// Box 0 for downward reels and the top box for upward ones.
    /// </summary>
    public float DeadLine()
    {
        return GetSymbolToPosition(0).y;
    }

    /// <summary>
    /// The end opposite the dead line, where new symbols enter.
    /// </summary>
    public Vector3 SpawnPosition
    {
        get
        {
			if( m_moveDir == eMOVE_DIR.down )
				return GetBoxToPosition( TOTAL_LINE_COUNT - 1 );
			
			return GetBoxToPosition( 0 );
		}
     }

    void Awake()
    {
    	// At least three visible lines, and result lines kept between 1 and the visible count.
    	if( VIEW_LINE_COUNT < 3 )
    		VIEW_LINE_COUNT = 3;

    	if( RESULT_LINE_COUNT < 1 )
    		RESULT_LINE_COUNT = 1;
    	else if(RESULT_LINE_COUNT > VIEW_LINE_COUNT )
    		RESULT_LINE_COUNT = VIEW_LINE_COUNT;

        if (RESULT_LINE_COUNT != (RESULT_END_LINE - RESULT_BEGIN_LINE + 1))
        {
            Debug.LogError("Out of Line Count");
            Debug.Break();
        }
    }

    public void SetLightFX( bool active )
    {
        if( null == m_goLightFrame )
            return;

        m_goLightFrame.SetActive( active );
    }

    public void SetFreezFX( bool active )
    {
        if( null == m_goFreezFrame )
            return;

        // Calls SetActive only when the state changes.
        if( m_goFreezFrame.activeSelf != active )
            m_goFreezFrame.SetActive( active );
    }

    public void SetWaitFX( bool active )
    {
        if( null == m_goWaitFrame )
            return;

        if( m_goWaitFrame.activeSelf != active )
            m_goWaitFrame.SetActive( active );
    }

    /// <summary>
    /// The first call collects Box components from children, inactive ones included, skipping any
    /// on this object; later calls reuse the cache and only trim from the end or add.
    /// </summary>
    void CreateBoxs()
    {
        //	박스 캐싱 로드
        if ( null == m_BoxCache )
        {
            m_BoxCache = new List<Box>();

			foreach( var box in transform.GetComponentsInChildren<Box>(true) )
			{
				if( box.transform == transform )
					continue;

               m_BoxCache.Add(box);
            }
        }

        if ( m_BoxCache.Count > TOTAL_LINE_COUNT )
        {
            int cut = m_BoxCache.Count - TOTAL_LINE_COUNT;
            for ( int i = 0; i < cut; ++i )
                CutBox();
        }
        else if ( m_BoxCache.Count < TOTAL_LINE_COUNT )
        {
            int add = TOTAL_LINE_COUNT - m_BoxCache.Count;
            for ( int i = 0; i < add; ++i )
                AddBox();
        }
    }

    public void InitBoxs()
    {
        CreateBoxs();

        if ( null == m_BoxCache || m_BoxCache.Count == 0 )
        {
            Debug.LogError("null m_BoxCache");
            return;
        }
        
        for( int i = 0; i < m_BoxCache.Count; ++i )
        {
            SpacingY = CalculatorSpacingY();

            Box box = m_BoxCache[i];
            box.gameObject.name = string.Format("Box {0:00}", i);
            // Box i sits at local y i times SYMBOL_SPACING, e.g. box 2 at 280.
            box.transform.localPosition = new Vector3( 0, i * SYMBOL_SPACING, 0 );
            box.ConvertPosition( box.transform.position );
            box.gameObject.SetActive(ShowBox);
            
            // 연출 대상인 심볼의 Position이면 RED
            if( i >= RESULT_BEGIN_LINE && i <= RESULT_END_LINE )
                box.GetComponent<SpriteRenderer>().color = Color.red;
            else
                box.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }
    
    void CutBox()
    {
        if ( m_BoxCache.Count == 0 )
            return;

        // Trimming from the end keeps the lowest indices.
        int lastIdx = m_BoxCache.Count-1;
        GameObject _gameObject = m_BoxCache[lastIdx].gameObject;
        if (_gameObject != null)
        {
            // Outside play mode Destroy is refused, so the box goes at once.
            if (Application.isPlaying)
                Destroy( _gameObject );
            else
                DestroyImmediate( _gameObject );
        }
        // In play mode Destroy takes effect at frame end, but the entry leaves the list at once.
        m_BoxCache.RemoveAt(lastIdx);
    }

    void AddBox()
    {
        var instance = Instantiate( m_goPositionBox );
        instance.transform.parent = transform;
        // New boxes are parented here with a local scale of 100.
        instance.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
        m_BoxCache.Add( instance.GetComponent<Box>() );
    }

    void UpdateBox()
    {
        // Only edit mode rebuilds the boxes here.
        if( Application.isPlaying == true )
            return;

        InitBoxs();
    }

	public virtual void Update()
	{
    }
}
