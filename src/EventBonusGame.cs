/*
 * Coroutine that opens the bonus_01 scene through the GoScene singleton when nBonus is at least
 * three; fast debug mode or a smaller count ends it without effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventBonusGame : MonoBehaviour {

	
	public IEnumerator BeginEvent(int nBonus)
	{
        if (SlotDefine.DebugFastMode) yield break;

        if (nBonus < 3)
            yield break;
        Debug.LogWarning("보너스게임");
        if (Gokit.Singleton<Gokit.GoScene>.Instance != null)
            StartCoroutine(Gokit.Singleton<Gokit.GoScene>.Instance.AddScene(SceneList.bonus_01, (bool r) =>
            {                
            }, false));
    }
}
