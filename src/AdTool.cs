/*
 * Shows ads according to platform. On Android it passes the enum value as an integer slot to
 * SwiftSDK.ShowAd, and in the Windows editor it calls the success action straight away. On iOS
 * neither method calls the SDK. ShowAdAndVideo registers the success action with AdVedioCallBack,
 * which runs it when a completed-video result arrives.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 广告的基本调用
/// </summary>
public sealed class AdTool
{
    /// <summary>
    /// Video slots are numbered 20 to 40 and table-screen slots 10 to 15; these numbers are what
    /// the SDK receives.
    /// </summary>
    public enum AdShowType
    {
        VideoAd01 = 20,
        VideoAd02 = 21,
        VideoAd03 = 22,
        VideoAd04 = 23,
        VideoAd05 = 24,
        VideoAd06 = 25,
        VideoAd07 = 26,
        VideoAd08 = 27,
        VideoAd09 = 28,
        VideoAd10 = 29,
        VideoAd11 = 30,
        VideoAd12 = 31,
        VideoAd13 = 32,
        VideoAd14 = 33,
        VideoAd15 = 34,
        VideoAd16 = 35,
        VideoAd17 = 36,
        VideoAd18 = 37,
        VideoAd19 = 38,
        VideoAd20 = 39,
        VideoAd21 = 40,
        TableScreenAd01 = 10,
        TableScreenAd02 = 11,
        TableScreenAd03 = 12,
        TableScreenAd04 = 13,
        TableScreenAd05 = 14,
        TableScreenAd06 = 15
    }

    public static IEnumerator ShowAdAndVideoDelay(AdShowType position, float delayTime, System.Action sucessCallback = null, System.Action failCallback = null)
    {
        // WaitForSeconds counts scaled time, so with timeScale 0 the ad is held back.
        yield return new WaitForSeconds(delayTime);
        // A missing no_ads key reads as 0, so ads show unless it holds a non-zero value, and only
        // once the tutorial is over. Only the editor branch invokes a callback here; on Android no
        // action is registered.
        if (PlayerPrefs.GetInt("no_ads") == 0 && GameSetting.GetInstance().isTutorialsOver)
        {
            Debug.Log("+++ ShowAdAndVideoDelay : " + position + " " + delayTime);

            //iOS平台
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                yield break;
            }

            //Windows编辑器测试模式
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (sucessCallback != null)
                {
                    sucessCallback();
                }
                yield break;
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                SwiftSDK.ShowAd((int)position);
                yield break;
            }
        }
    }

    public static void ShowAdAndVideo(AdShowType position, int level, System.Action sucessCallback = null, System.Action failCallback = null)
    {
        Debug.Log("+++ShowAdAndVideo: " + position);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Saves the music and sound settings into AdVedioCallBack, then mutes both for the ad.
            AdVedioCallBack.isMusicOn = GameSetting.GetInstance().playerConfiguration.isMusicOn;
            GameSetting.GetInstance().playerConfiguration.isMusicOn = false;
            AdVedioCallBack.isSoundOn = GameSetting.GetInstance().playerConfiguration.isSoundOn;
            GameSetting.GetInstance().playerConfiguration.isSoundOn = false;
            AdVedioCallBack.Instance.SetCallback(sucessCallback);
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (sucessCallback != null)
            {
                sucessCallback();
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        { 
            Debug.Log("+++ShowAdAndVideo___ttttt: " + position);
            SwiftSDK.ShowAd((int)position);
            AdVedioCallBack.Instance.SetCallback(sucessCallback);
        }
    }
}
