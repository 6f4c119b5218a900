/*
 * Receives payment results as strings and runs the success or failure action stored by
 * SetCallback, then hides the loading overlay. Awake publishes the latest instance and keeps it
 * across scene loads.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{
    public static string _sku = string.Empty;
    public static int _id;

    private System.Action<string> successCallback;

    private System.Action failCallback;

    private static AdPayCallback mInstance;

    public static AdPayCallback Instance

    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // A result such as "1_abc" counts as success and passes "abc" to the success action;
            // any other first field runs the failure action. The actions stay set until
            // SetCallback replaces them.
            var strs = result.Split('_');
            if (strs[0].Equals("1"))
            {
                if (successCallback != null)
                {
                    successCallback(strs[1]);

                    PlayerPrefs.SetString("IsPrice", "true");
                }
            }
            else
            {
                if (failCallback != null)
                {
                    failCallback();
                }
            }

            // Runs for every non-empty result, whichever branch was taken.
            AdMangager.Instance.HideLoading();
        }
    }

    /// <summary>

    /// 接收回调，set回调
    /// </summary>
    /// <param name="sucessAction">Sucess action.</param>
    /// <param name="failAction">Fail action.</param>
    public void SetCallback(Action<string> sucessAction, Action failAction)
    {
        this.successCallback = sucessAction;
        this.failCallback = failAction;
    }
}
