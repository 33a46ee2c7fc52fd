// Stand-in for EasyADS (the ad, billing, social and ranking wrapper): there is no ad network, store, SNS or ranking service here.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class EasyADS : MonoBehaviour
{
    public enum SNS
    {
        facebook,
        instagram,
        twitter
    }

    // Set only by a test's own call: makes DoPurchase answer paid.
    public static bool TestPaidAnswer;
    public static ShowResult TestVideoResult = ShowResult.Finished;

    private static EasyADS s_instance;

    static EasyADS()
    {
        Engine.OnReset += Clear;
    }

    public static EasyADS Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<EasyADS>();
            }
            return s_instance;
        }
    }

    public static void AnalyticsMsg(string msg)
    {
        Debug.Log("EasyADS analytics message: " + msg);
    }

    public static void AnalyticsScreen(string screen)
    {
        Debug.Log("EasyADS analytics screen: " + screen);
    }

    // No ranking service here: the request fails after a second of engine time, as a timeout would.
    public void UpdateRanking(string board, long score, Action<bool> callback)
    {
        Debug.Log("EasyADS ranking: " + board + " score " + score + " (no ranking service here)");
        StartCoroutine(AnswerRanking(callback));
    }

    private IEnumerator AnswerRanking(Action<bool> callback)
    {
        yield return new WaitForSeconds(1f);
        if (callback != null)
        {
            callback(false);
        }
    }

    public void PostScreenshot(SNS sns)
    {
        Debug.LogWarning("EasyADS stand-in: post a screenshot to " + sns);
    }

    public void PostText()
    {
        Debug.LogWarning("EasyADS stand-in: post a text");
    }

    public void OpenUrl()
    {
        Debug.LogWarning("EasyADS stand-in: open the store page");
    }

    public void DoPurchase(string id, Action<bool> callback)
    {
        bool paid = TestPaidAnswer;
        Debug.LogWarning("EasyADS stand-in: purchase " + id + (paid ? ": paid" : ": unpaid, no store here"));
        if (callback != null)
        {
            callback(paid);
        }
    }

    public void ShowVideoADS(Action<ShowResult> callback)
    {
        ShowResult result = TestVideoResult;
        Debug.LogWarning("EasyADS stand-in: video ad " + result);
        if (callback != null)
        {
            callback(result);
        }
    }

    private static void Clear()
    {
        s_instance = null;
        TestPaidAnswer = false;
        TestVideoResult = ShowResult.Finished;
    }
}
