/*
 * Holds the intro screen for two seconds, then switches to the menu scene if GoScene exists.
 */
using System.Collections;
using Gokit;
using UnityEngine;

public class UI_Intro : MonoBehaviour 
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(2.0f);

        if (null != Singleton<GoScene>.Instance)
        {
            Singleton<GoScene>.Instance.gotoScene(SceneList.menu);
        }
    }
}
