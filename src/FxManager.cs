using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Makes effect objects from its prefabs, by index.
/// </summary>
public class FxManager : MonoBehaviour
{
    public GameObject[] m_goFxs;

    public void CreateFx(int index, Vector3 position, float duration, float delay = 0.0f,
        Action<GameObject> callback = null, Transform parent = null, bool bLocal = false)
    {
        StartCoroutine(WaitCreateFx(index, position, duration, delay, callback, parent, bLocal));
    }

    /// <summary>
    /// The effect is removed after duration seconds when that is positive; otherwise the caller
    /// removes it.
    /// </summary>
    public IEnumerator WaitCreateFx(int index, Vector3 position, float duration, float delay = 0.0f,
        Action<GameObject> callback = null, Transform parent = null, bool bLocal = false)
    {
        if (delay > 0.0f)
            yield return new WaitForSeconds(delay);

        if (index < 0 || index >= m_goFxs.Length || null == m_goFxs[index])
        {
            Debug.LogErrorFormat("Not Found Fx : {0}", index);
            yield break;
        }

        GameObject fx = Instantiate(m_goFxs[index]);
        fx.transform.parent = (null != parent) ? parent : transform;
        if (bLocal)
            fx.transform.localPosition = position;
        else
            fx.transform.position = position;
        fx.SetActive(true);

        if (duration > 0.0f)
            Destroy(fx, duration);

        if (null != callback)
            callback(fx);
    }
}
