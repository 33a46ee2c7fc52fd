/*
 * Gathers the ReelBox children on Awake, initializes each one's boxes and serves them by index;
 * SetResultCount resizes the result band on every box.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReelBoxManager : MonoBehaviour
{
    List<ReelBox> boxs = new List<ReelBox>();
    public int Count { get { return boxs.Count; } }
    void Awake()
    {
        boxs.Clear();

        foreach( var box in transform.GetComponentsInChildren<ReelBox>(true) )
        {
            box.InitBoxs();
            boxs.Add(box);
        }
    }

    public bool IsInvalid
    {
        get
        {
            if (null == boxs || boxs.Count == 0)
                return true;
            return false;
        }
    }

    public ReelBox GetLastBox()
    {
        // An empty list throws here, so check IsInvalid first.
        return boxs[Count - 1];
    }

    /// <summary>
    /// Out of range logs the count and returns null.
    /// </summary>
    public ReelBox GetBox(int x)
    {
        if (x < 0 || x >= boxs.Count)
        {
            Debug.LogErrorFormat("Out of Bound : {0}", boxs.Count);
            return null;
        }

        return boxs[x];
    }

    /// <summary>
    /// -1 uses all visible lines; other values are clamped to 1 through VIEW_LINE_COUNT, so 5 with
    /// three visible lines gives 3.
    /// </summary>
    public void SetResultCount( int result_count = -1 )
    { 
        foreach( var box in transform.GetComponentsInChildren<ReelBox>(true) )
        {
            if( result_count == -1 )
            {
                box.RESULT_LINE_COUNT = box.VIEW_LINE_COUNT;
            }
            else
            {
                box.RESULT_LINE_COUNT = result_count;
                if( box.RESULT_LINE_COUNT > box.VIEW_LINE_COUNT )
                    box.RESULT_LINE_COUNT = box.VIEW_LINE_COUNT;
                else if ( box.RESULT_LINE_COUNT < 1 )
                    box.RESULT_LINE_COUNT = 1;
            }
        }
    }
}
