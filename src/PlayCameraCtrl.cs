/*
 * Singleton that shakes or punches the camera transform with DOTween tweens. When a tween
 * completes, it restores the transform to the position saved in Awake.
 */
using UnityEngine;
using Gokit;
using DG.Tweening;

public class PlayCameraCtrl : Singleton<PlayCameraCtrl>
{
    Vector3 savePos = Vector3.zero;

    public void Awake()
    {
        savePos = transform.position;
    }

    public void Init(Color color)
    {
        Camera.main.backgroundColor = color;
    }

    public void DoPunchCamera(float duration, float power, float delay = 0.0f)
    {
        // Killing running tweens first keeps two shakes from stacking; the new tween's completion
        // then puts the camera back at savePos.
        transform.DOKill();
        transform.DOPunchPosition(new Vector3(0, power, 0), duration, 10).SetDelay(delay).OnComplete(CompleteShakeCamera);
    }

    public void  DoShakeCamera(float duration, float power, float delay = 0.0f)
    {
        transform.DOKill();
        transform.DOShakePosition(duration, power, 10).SetDelay(delay).OnComplete(CompleteShakeCamera);
    }

    void CompleteShakeCamera()
    {
        transform.position = savePos;
    }
}
