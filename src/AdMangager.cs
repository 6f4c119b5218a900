/*
 * Handles ad bookkeeping for one scene object. Awake initialises the ad and payment SDK once and
 * publishes the instance. CreateToast and CreateLoading spawn UI prefabs. Static methods keep
 * per-day counts of gold and money ad views in PlayerPrefs: only IsNewDay zeroes them, and only
 * when the stored date differs from today, while the two IsActive checks cap each count at ten.
 * Three cooldown coroutines write the remaining seconds into static fields that any caller can
 * poll.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdMangager : MonoBehaviour
{
    public bool isAndroidDebug;

    /// <summary>
    /// PlayerPrefs keys: the first holds the last reset date as DateTime.ToString text, the other
    /// two hold today's ad view counts.
    /// </summary>
    public const string TimeStr = "time_janedoe";
    public const string WatchAdGetGoldStr = "WatchAdGetGoldStr";
    public const string WatchAdGetMoneyStr = "WatchAdGetMoneyStr";

    [Header("任意界面进入选关全屏延时")]
    public float selectMissondelaytime;
    [Header("暂停界面全屏延时")]
    public float pausedelaytime;
    [Header("结算界面全屏延时")]
    public float overdelaytime;
    [Header("退出游戏全屏延时")]
    public float exitdelaytime;

    [Header("设备平台")]
    public EquipmentType equipmentType = EquipmentType.Iphone;
    [Header("试用关卡的枪的编号")]
    public int gunId = 14;                              //试用关卡的枪的编号

    /// <summary>
    /// Remaining cooldown seconds, from 20 down to 0; 0 means the cooldown is over. They are
    /// static, so every scene reads the same value.
    /// </summary>
    public static float WatchAdGetGoldCountDown = 0;
    public static float WatchAdGetMoneyCountDown = 0;
    public static float WatchAdGetGunCountDown = 0;

    public static AdMangager Instance = null;

    void Awake()
    {
        // Only the first instance initialises the SDK and becomes Instance; a later copy does
        // neither, and Instance stays on the first.
        if (Instance == null)
        {
            Adunion4Unity.Instance.AdandPayInit();
            Instance = this;
        }
    }

    public GameObject toast;

    /// <summary>
    /// Scans each pair i &lt; j in order and returns the indices of the first pair whose sum is
    /// target; e.g. {2, 7, 11, 15} with target 9 gives {0, 1}. The flag also breaks the outer loop.
    /// If no pair matches, the result stays {0, 0}.
    /// </summary>
    public int[] TwoSum(int[] nums, int target)
    {
        int len = nums.Length;
        int[] ints = new int[2];
        bool isExit = false;
        for (int i = 0; i < len; i++)
        {
            for (int j = i + 1; j < len; j++)
            {
                if (nums[i] + nums[j] == target)
                {
                    ints[0] = i;
                    ints[1] = j;
                    isExit = true;
                    break;
                }
            }
            if (isExit)
            {
                break;
            }
        }
        return ints;
    }

    public void CreateToast(string str)
    {
        NewToast toastIns = Instantiate(toast).GetComponent<NewToast>();
        UIRoot[] roots = FindObjectsOfType<UIRoot>();
        // With more than one UIRoot present, the toast goes on layer 20; it is always parented
        // under the first child of the last root found.
        if (roots.Length > 1)
        {
            toastIns.gameObject.layer = 20;
        }
        toastIns.gameObject.transform.SetParent(roots[roots.Length - 1].gameObject.transform.GetChild(0));
        toastIns.gameObject.transform.localScale = Vector3.one;
        toastIns.gameObject.transform.localPosition = new Vector3(0, -225, -100);
        toastIns.SetText(str);
    }

    /// <summary>
    /// Loading的预制件
    /// </summary>
    public GameObject _Loading;
    /// <summary>
    /// Loading的本地实例
    /// </summary>
    GameObject load;
    /// <summary>
    /// 创建Loading的方法
    /// </summary>
    public void CreateLoading()
    {
        GameObject loading = Instantiate(this._Loading);
        // Only the latest instance is kept, so HideLoading destroys the one from the most recent
        // call.
        load = loading;

        // Parents the overlay to the object named Camera, at its origin with unit scale.
        GameObject goChild = GameObject.Find("Camera");
        loading.gameObject.transform.SetParent(goChild.transform);
        loading.gameObject.transform.localScale = Vector3.one;
        loading.gameObject.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 关闭Loading的方法
    /// </summary>
    public void HideLoading()
    {
        if (load != null)
        {
            Destroy(load);
            // Clearing the reference makes a repeated HideLoading call do nothing.
            load = null;
        }
    }
    /// <summary>
    /// 检查是否是新的一天
    /// </summary>
    /// <returns>是否是新的一天</returns>
    public static bool IsNewDay()
    {
        // First run: with no stored date, store now, zero both counts and report a new day.
        if (!PlayerPrefs.HasKey(TimeStr))
        {
            PlayerPrefs.SetString(TimeStr, System.DateTime.Now.ToString());

            ResetWatchAdNum();

            return true;
        }
        else
        {
            DateTime now = System.DateTime.Now;
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString(TimeStr));
            // Day, month and year are checked in turn, and a difference in any one stores the new
            // date, zeroes the counts and returns true. E.g. 3 March against 3 April passes the
            // day check but fails the month check.
            if (now.Day != oldDate.Day)
            {
                PlayerPrefs.SetString(TimeStr, System.DateTime.Now.ToString());

                ResetWatchAdNum();

                return true;
            }
            else
            {
                if (now.Month != oldDate.Month)
                {
                    PlayerPrefs.SetString(TimeStr, System.DateTime.Now.ToString());

                    ResetWatchAdNum();

                    return true;
                }
                else
                {
                    if (now.Year != oldDate.Year)
                    {
                        PlayerPrefs.SetString(TimeStr, System.DateTime.Now.ToString());

                        ResetWatchAdNum();

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 重置观看视频的信息
    /// </summary>
    private static void ResetWatchAdNum()
    {
        PlayerPrefs.SetInt(WatchAdGetGoldStr, 0);

        PlayerPrefs.SetInt(WatchAdGetMoneyStr, 0);
    }

    /// <summary>
    /// 更新看视频获得金币的数目(获得金币广告按钮用)
    /// </summary>
    public static void UpdateGetGoldNum()
    {
        int curNum = PlayerPrefs.GetInt(WatchAdGetGoldStr, 0);
        curNum++;
        PlayerPrefs.SetInt(WatchAdGetGoldStr, curNum);
    }

    /// <summary>
    /// 更新看视频获得钱的视频数目(获得钱广告按钮用)
    /// </summary>
    public static void UpdateGetMoneyNum()
    {
        int curNum = PlayerPrefs.GetInt(WatchAdGetMoneyStr, 0);
        curNum++;
        PlayerPrefs.SetInt(WatchAdGetMoneyStr, curNum);
    }

    /// <summary>
    /// 获得金币的广告按钮是否处于激活状态
    /// </summary>
    /// ture 激活 flase 不激活
    public static bool GetGoldIsActive()
    {
        // Ten views per day: counts 0 to 9 keep the button active, and the tenth UpdateGetGoldNum
        // call disables it until IsNewDay resets the count.
        if (PlayerPrefs.GetInt(WatchAdGetGoldStr, 0) < 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得钱的广告按钮是否处于激活状态
    /// </summary>
    /// ture 激活 flase 不激活
    public static bool GetMoneyIsActive()
    {
        if (PlayerPrefs.GetInt(WatchAdGetMoneyStr, 0) < 10)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 开始观看广告获得金币的广告按钮的冷却时间
    /// </summary>
    public void StartWatchAdGetGoldCountDown()
    {
        // Set to 20 before the coroutine's first frame, so callers see a full cooldown at once.
        WatchAdGetGoldCountDown = 20;
        StartCoroutine(WatchAdGetGoldCountDown_ie());
    }

    private IEnumerator WatchAdGetGoldCountDown_ie()
    {
        // Uses real time, so the cooldown keeps running while Time.timeScale is 0; e.g. 5.5 s
        // after start the field reads 14.5.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 20)
        {
            WatchAdGetGoldCountDown = 20 - (Time.realtimeSinceStartup - start);
            yield return null;
        }

        // Snaps to exactly 0, since the last value set inside the loop is only close to zero.
        WatchAdGetGoldCountDown = 0;
    }

    /// <summary>
    /// 开始观看广告获得钱的广告按钮的冷却时间
    /// </summary>
    public void StartWatchAdGetMoneyCountDown()
    {
        // Same 20-second scheme as the gold cooldown.
        WatchAdGetMoneyCountDown = 20;
        StartCoroutine(WatchAdGetMoneyCountDown_ie());
    }

    private IEnumerator WatchAdGetMoneyCountDown_ie()
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 20)
        {
            WatchAdGetMoneyCountDown = 20 - (Time.realtimeSinceStartup - start);
            yield return null;
        }

        WatchAdGetMoneyCountDown = 0;
    }

    /// <summary>
    /// 开始观看广告获得枪的广告按钮的冷却时间
    /// </summary>
    public void StartWatchAdGetGunCountDown()
    {
        // Same 20-second scheme, for the gun button.
        WatchAdGetGunCountDown = 20;
        StartCoroutine(WatchAdGetGunCountDown_ie());
    }

    private IEnumerator WatchAdGetGunCountDown_ie()
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 20)
        {
            WatchAdGetGunCountDown = 20 - (Time.realtimeSinceStartup - start);
            yield return null;
        }

        WatchAdGetGunCountDown = 0;
    }
}
