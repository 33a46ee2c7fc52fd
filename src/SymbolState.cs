/*
 * Switches a symbol's visual state by showing the child object for the requested state and hiding
 * the others. Awake gathers every child SpriteRenderer and an optional SymbolFXCtrl once, and
 * SetSprite then writes one sprite to all those renderers. ToggleObject runs the switch as a
 * coroutine that also tints the effects and ends after waiting for the end of the frame.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 심볼에 대한 상태(기본, 맞춤, 멈춤)
[Serializable]
public class SymbolState : MonoBehaviour
{
    public enum eState
    {
        normal = 0,
        win,
        stop,
        skill
    }

    /// <summary>
    /// Indexed by eState value, so 0 is normal, 1 win, 2 stop and 3 skill; a short array or a null
    /// slot makes that state's change do nothing.
    /// </summary>
    public GameObject[] m_goStats;
    public bool m_KeepNormalState = false;

    SpriteRenderer[] m_sprites;
    SymbolFXCtrl m_fxCtrl;

    void Awake()
    {
        // Passing true also collects renderers under inactive children, so hidden state objects
        // get new sprites too.
        m_sprites = transform.GetComponentsInChildren<SpriteRenderer>(true);
        if(m_sprites == null)
        {
            Debug.LogError("Not Find Componet SpriteRenderer");
        }

        m_fxCtrl = transform.GetComponentInChildren<SymbolFXCtrl>(true);
    }

    public void SetSprite(Sprite spr)
    {
        for(var i= 0; i < m_sprites.Length; i++)
            m_sprites[i].sprite = spr;
    }

    /// <summary>
    /// Coroutines cannot start on an inactive object, so hidden symbols skip the state change.
    /// </summary>
    public void ToggleObject(eState target, Color color)
    {
        if (gameObject.activeInHierarchy)
            StartCoroutine(_ToggleObject(target, color));
    }
    public IEnumerator _ToggleObject(eState target, Color color)
    {
        if ((int)target >= m_goStats.Length)
            yield break;

        if (m_goStats[(int)target] == null)
            yield break;

        if (null != m_fxCtrl)
            m_fxCtrl.SetColor(color);

        for (int index = 0; index < m_goStats.Length; ++index)
        {
            var target_go = m_goStats[index];
            if (null == target_go)
                continue;

            if (index != (int)target)
            {
                // With m_KeepNormalState, the normal object stays visible under the win, stop or
                // skill object.
                if (index == (int)eState.normal && m_KeepNormalState)
                    continue;
                target_go.SetActive(false);
            }
        }

        if ((int)target >= 0 && (int)target < m_goStats.Length)
        {
            GameObject targetObject = m_goStats[(int)target];
            if (null != targetObject)
                targetObject.SetActive(true);
        }

        yield return new WaitForEndOfFrame();
    }

}
