/*
 * Receives video ad results and runs the action stored by SetCallback when the result parses to 1,
 * clearing it so each action runs at most once. The static flags hold the audio settings saved
 * before the ad.
 */
using UnityEngine;
using System;

public class AdVedioCallBack : MonoBehaviour
{

    private System.Action callback;

    private static AdVedioCallBack mInstance;

    public static int isvideo;

    public static bool isMusicOn;

    public static bool isSoundOn;

    public static AdVedioCallBack Instance

    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // Any other number leaves the action in place for a later result.
            int level = int.Parse(result);
            if (level == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(Action action)
    {
        this.callback = action;
    }
}
