using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Counts a number from one value to another over time, calling back each frame.
/// </summary>
public class UtilTimer : MonoBehaviour
{
    Coroutine m_countUp;

    public bool IsCountUp { get; private set; }

    /// <summary>
    /// The arguments are from, to, seconds, delay and an Action&lt;ulong&gt; callback; the callback
    /// gets the end value last.
    /// </summary>
    public void StartCountUp(object[] args)
    {
        StopCountUp();

        ulong from = Convert.ToUInt64(args[0]);
        ulong to = Convert.ToUInt64(args[1]);
        float seconds = Convert.ToSingle(args[2]);
        float delay = Convert.ToSingle(args[3]);
        Action<ulong> callback = (Action<ulong>)args[4];

        IsCountUp = true;
        m_countUp = StartCoroutine(DoCountUp(from, to, seconds, delay, callback));
    }

    public void StopCountUp()
    {
        if (null != m_countUp)
            StopCoroutine(m_countUp);

        m_countUp = null;
        IsCountUp = false;
    }

    IEnumerator DoCountUp(ulong from, ulong to, float seconds, float delay, Action<ulong> callback)
    {
        if (delay > 0.0f)
            yield return new WaitForSeconds(delay);

        float elapsed = 0.0f;
        while (elapsed < seconds)
        {
            double ratio = elapsed / seconds;
            if (to >= from)
                callback(from + (ulong)((to - from) * ratio));
            else
                callback(from - (ulong)((from - to) * ratio));

            yield return null;
            elapsed += Time.deltaTime;
        }

        m_countUp = null;
        IsCountUp = false;
        callback(to);
    }

    void OnDisable()
    {
        // A deactivated object loses its coroutines, so the count-up is over.
        m_countUp = null;
        IsCountUp = false;
    }
}
