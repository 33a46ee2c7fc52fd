using UnityEngine;

/// <summary>
/// One symbol position of a ReelBox.
/// </summary>
public class Box : MonoBehaviour
{
    /// <summary>
    /// Where a symbol stands in its reel: the box's height in the reel's column.
    /// </summary>
    public Vector3 toPosition;

    /// <summary>
    /// The UI and the reels share one space here, so a UI position is already a screen position.
    /// </summary>
    public static Vector3 ToScreenPos(Vector3 position)
    {
        return position;
    }

    public void ConvertPosition(Vector3 position)
    {
        toPosition = new Vector3(0f, ToScreenPos(position).y, 0f);
    }
}
