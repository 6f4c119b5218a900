/*
 * Drives a start-up sequence built in the inspector: a simulated loading bar, a login panel with a
 * consent toggle, and a slideshow of story images, each stage measured by its own Timer. Start
 * copies the loading lists and then loads the FirstLoad scene at once, whatever the system
 * language. The loading bar chains DOTween tweens: each tween's completion pulls the next step
 * from GetData, and the lists are refilled for every entry in loadingTips. Button handlers,
 * coroutines and tween callbacks move between stages, ending one timer as they start the next.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class StoryControl : MonoBehaviour 
{
    public GameObject baRongBaChi;
    public GameObject loadToGameObj;                //加载到游戏页面的物体
    public GameObject loadToStoryObj;               //加载到剧情的物体
    private bool isLoadToStory;
    /// <summary>
    /// Which list GetData takes from next: 0 for the progress list, 1 for the delay list. It is not
    /// reset between bars.
    /// </summary>
    private int state = 0;
    [Header("八荣八耻显示时间")]
    public float baRongTime = 2;                    //八荣八耻显示时间
    [Header("加载到剧情模式的时间")]
    public float loadToStoryTime = 1;               //加载到剧情模式的时间
    [Header("加载到登陆界面的时间")]
    public float loadToLoginTime = 1;               //加载到登陆界面的时间

    [Header("Login")]
    public GameObject loginObj;
    public Transform popup;                         //弹出框
    public GameObject PopupTips;                    //弹出提示
    public GameObject noTrial;                      //没有试用
    public GameObject haveTrial;                    //有试用
    [Header("弹出框时间")]
    public float popupTipsTime = 2;                 //弹出框时间
    [Header("登陆框上浮时间")]
    public float popupUpTime = 1;                   //登陆框上浮时间
    public GameObject startBtn;                     //登陆按钮
    public Toggle SureToggle;                       //确认politly的按钮
    public GameObject loadingProcessBg;             //进度条的背景
    //剧情模式
    private int _curStoryIndex;                     //当前剧情的索引
    [Header("Story")]
    public GameObject storyObj;                     //剧情物体
    public Image StorySprite;                       //剧情按钮上的图片
    [Header("要显示的剧情图片")]
    public List<Sprite> StorySprites;
    [Header("显示出来的时间")]
    public float showTime = 0.5f;                   //显示出来的时间
    [Header("隐去的时间")]
    public float hideTime = 0.5f;                   //隐去的时间
    [Header("剧情按钮失效时间")]
    public float storyInvalidTime = 2f;             //剧情模式按钮失效时间
    public GameObject nextObj;                      //剧情『下一步』提示
    //加载模式
    private Coroutine ClickStoryBtnDelayIe;
    private int _curTipIndex;
    /// <summary>
    /// Set in Start as loadingTime divided by the tip count; e.g. 10 seconds with 4 tips gives 2.5.
    /// </summary>
    private float _perTipTime;
    [Header("LoadingTips")]
    public GameObject bg;
    public Ease Ease;
    [Header("模拟加载时间")]
    public float loadingTime = 10;                  //模拟加载时间
    public Image loading_Image;                     //进度条Image
    /// <summary>
    /// Each entry is one full run of the bar: once the lists drain, the next tip is shown and the
    /// bar restarts from zero.
    /// </summary>
    [Header("加载提示(填几个提示就会有几次loading条)")]
    public List<string> loadingTips;                //加载提示列表
    public Text loadingTips_Text;                   //加载提示Text
    public Text loadingProcessNum_Text;             //加载进度数字Text
    public GameObject loadingTipsObj;               //加载提示物体
    private Tweener tweener;

    [Header("模拟加载的进度(loadProcessList要比delayTimeList多)")]
    public List<RandomLoad> loadProcessList;        //模拟加载进度列表
    [Header("模拟延迟的时间")]
    public List<RandomLoad> delayTimeList;          //模拟延迟时间列表
    /// <summary>
    /// Copies taken once in Start, so the lists can be refilled after GetData has removed every
    /// entry.
    /// </summary>
    private List<RandomLoad> oldLoadProcessList = new List<RandomLoad>();  //${loadProcessList}的备份
    private List<RandomLoad> oldDelayTimeList = new List<RandomLoad>();    //${delayTimeList}的备份
    [Header("资源大小")]
    public float MaxResNum = 20;                    //资源大小
    public Text loadingRes_Text;
    private string _tips;

    /// <summary>
    /// One timer per stage, ended and started in a fixed chain: J, K, L and M over the loading
    /// tips, N until the start button is pressed, O on the login panel, and P, Q, I, S, T and U
    /// over story slides 0 to 5.
    /// </summary>
    private Timer J_timer = new Timer();
    private Timer K_timer = new Timer();
    private Timer L_timer = new Timer();
    private Timer M_timer = new Timer();
    private Timer N_timer = new Timer();
    private Timer O_timer = new Timer();
    private Timer P_timer = new Timer();
    private Timer Q_timer = new Timer();
    private Timer I_timer = new Timer();
    private Timer S_timer = new Timer();
    private Timer T_timer = new Timer();
    private Timer U_timer = new Timer();

    /// <summary>
    /// The SDK is initialised in Awake, before Start loads the next scene.
    /// </summary>
    private void Awake()
    {
        //调用SwiftSDK的初始化函数
        SwiftSDK.initSdk();
        Debug.Log("SwiftSDK init");
    }

    void Start ()
    {
        ResetList();
        // With an empty tip list, this float division gives infinity rather than an error.
        _perTipTime = loadingTime / loadingTips.Count;
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            LoadNextScene();
            return;
        }
        LoadNextScene();
    }

    public void LoadNextScene()
    {
        Application.LoadLevel("FirstLoad");
    }

    public void ClickLoadingTips()
    {
        Debug.Log("+++++++++++++++++++++++LD5++++++++++++++++++++++");
    }

    public void ClickBa()
    {
        Debug.Log("+++++++++++++++++++++++LD1++++++++++++++++++++++");
    }

    public void ClickLoading()
    {
        if (isLoadToStory)
        {
            Debug.Log("+++++++++++++++++++++++LD3++++++++++++++++++++++");
        }
        else
        {
            Debug.Log("+++++++++++++++++++++++LD2++++++++++++++++++++++");
        }
    }

    public void ClickLoading02()
    {
        Debug.Log("+++++++++++++++++++++++LD4++++++++++++++++++++++");
    }

    /// <summary>
    /// 重置按顺序加载的列表
    /// </summary>
    private void ResetList()
    {
        // Appends, so a second call would duplicate entries; Start calls it once.
        for (int i = 0; i < delayTimeList.Count; i++)
        {
            oldDelayTimeList.Add(delayTimeList[i]);
        }
        for (int i = 0; i < loadProcessList.Count; i++)
        {
            oldLoadProcessList.Add(loadProcessList[i]);
        }
    }

    /// <summary>
    /// 重置按顺序加载的列表
    /// </summary>
    private void ResetList02()
    {
        // Runs only after GetData has returned null, when both lists are empty, so appending
        // restores the original order and count exactly.
        for (int i = 0; i < oldDelayTimeList.Count; i++)
        {
            delayTimeList.Add(oldDelayTimeList[i]);
        }
        for (int i = 0; i < oldLoadProcessList.Count; i++)
        {
            loadProcessList.Add(oldLoadProcessList[i]);
        }
    }

    public IEnumerator BaRongBaChiDelay()
    {
        yield return new WaitForSeconds(baRongTime);
        LoadNextScene();
    }

    //按顺交错获取${delayTimeList}和${loadProcessList}的数据
    private RandomLoad GetData()
    {
        // Alternates between the lists, taking from the front and flipping state; when the
        // preferred list is empty it takes from the other. E.g. progress P1, P2, P3 and delay D1,
        // D2 from state 0 give P1, D1, P2, D2, P3, then null with state left at 1, so the next bar
        // begins with D1.
        if (state == 1)
        {
            if (delayTimeList.Count > 0)
            {
                int index = 0;
                RandomLoad randomLoad = delayTimeList[index];
                delayTimeList.RemoveAt(index);
                this.state = 0;
                return randomLoad;
            }
            else
            {
                if (loadProcessList.Count > 0)
                {
                    int index = 0;
                    RandomLoad randomLoad = loadProcessList[index];
                    loadProcessList.RemoveAt(index);
                    this.state = 0;
                    return randomLoad;
                }
                else
                {
                    return null;
                }

            }
        }
        else
        {
            if (loadProcessList.Count > 0)
            {
                int index = 0;
                RandomLoad randomLoad = loadProcessList[index];
                loadProcessList.RemoveAt(index);
                this.state = 1;
                return randomLoad;
            }
            else
            {
                if (delayTimeList.Count > 0)
                {
                    int index = 0;
                    RandomLoad randomLoad = delayTimeList[index];
                    delayTimeList.RemoveAt(index);
                    this.state = 1;
                    return randomLoad;
                }
                else
                {
                    return null;
                }
            }
        }
    }

    private void ShowLoadingTips()
    {
        // Starts the first bar with the current tip text. J starts timing only if a step was
        // available.
        loadingTipsObj.SetActive(true);
        loadingTips_Text.text = loadingTips[_curTipIndex];
        RandomLoad randomLoad = GetData();
        if (randomLoad != null)
        {
            SimulateLoad(randomLoad); 
            J_timer.Start();    
        }
    }

    /// <summary>
    /// 模拟随机加载
    /// </summary>
    /// <param name="randomLoad">加载数据</param>
    private void SimulateLoad(RandomLoad randomLoad)
    {
        // A step whose addProcess is not positive is a pause: the tween runs from the current fill
        // to the same fill over duration seconds, so the bar waits without moving.
        if (randomLoad.addProcess <= 0)
        {
            float endValue = randomLoad.duration;
            tweener = DOTween.To(() => loading_Image.fillAmount, x =>
            {
                loading_Image.fillAmount = x;
                loadingProcessNum_Text.text = (x * 100).ToString("f2") + "%";
            }, loading_Image.fillAmount, endValue)
            .OnComplete(() =>
            {
                // Completion drives the chain: the next step starts here, and when none is left
                // the tip index advances.
                RandomLoad _randomLoad = GetData();
                if (_randomLoad != null)
                {
                    SimulateLoad(_randomLoad);

                }
                else
                {
                    _curTipIndex++;
                    // Past the last tip, the bar is hidden, the start button appears, and timing
                    // passes from M to N.
                    if (_curTipIndex >= loadingTips.Count)
                    {
                        startBtn.SetActive(true);
                        loadingProcessBg.SetActive(false);
                        loading_Image.gameObject.SetActive(false);
                        loadingTips_Text.gameObject.SetActive(false);
                        loadingProcessNum_Text.gameObject.SetActive(false);
                        loadingRes_Text.gameObject.SetActive(false);

                        //M计时器 结束并开始N计时任务
                        M_timer.End();
                        N_timer.Start();
                    }
                    else
                    {
                        // Otherwise the bar restarts at zero for the next tip, with the lists
                        // refilled from the copies.
                        loading_Image.fillAmount = 0;
                        loadingTips_Text.text = loadingTips[_curTipIndex];
                        ResetList02();
                        _randomLoad = GetData();
                        if (_randomLoad != null)
                        {
                            SimulateLoad(_randomLoad);
                            // The hand-over between the J to M timers happens only when the
                            // refilled lists yield a step. Index 1 ends J and starts K, 2 ends K
                            // and starts L, and 3 ends L and starts M.
                            switch (_curTipIndex)
                            {
                                case 1:     //登陆界面loading条加载完毕
                                    J_timer.End();
                                    K_timer.Start();
                                    break;
                                case 2:     //剧情1的loading条加载完毕
                                    K_timer.End();
                                    L_timer.Start();
                                    break;
                                case 3:     //剧情2的loading条加载完毕
                                    L_timer.End();
                                    M_timer.Start();
                                    break;
                            }
                        }
                    }
                }
            });
        }
        else
        {
            // A positive step adds to the current fill; e.g. fill 0.3 with addProcess 0.25 over 1
            // second ends at 0.55 and shows 55.00%, with the step's tips text displayed. Only
            // these steps use the inspector Ease.
            float endValue = loading_Image.fillAmount + randomLoad.addProcess;
            float duration = randomLoad.duration;
            tweener = DOTween.To(() => loading_Image.fillAmount, x =>
            {
                this.loading_Image.fillAmount = x;
                loadingProcessNum_Text.text = (x * 100).ToString("f2") + "%";
                loadingRes_Text.text = randomLoad.tips;
            }, endValue, duration).OnComplete(() =>
            {
                // Same completion chain as the pause branch.
                RandomLoad _randomLoad = GetData();
                if (_randomLoad != null)
                {
                    SimulateLoad(_randomLoad);
                }
                else
                {
                    _curTipIndex++;
                    if (_curTipIndex >= loadingTips.Count)
                    {
                        startBtn.SetActive(true);
                        loadingProcessBg.SetActive(false);
                        loading_Image.gameObject.SetActive(false);
                        loadingTips_Text.gameObject.SetActive(false);
                        loadingProcessNum_Text.gameObject.SetActive(false);
                        loadingRes_Text.gameObject.SetActive(false);
                        //M计时器 结束并开始N计时任务
                        M_timer.End();
                        N_timer.Start();
                    }
                    else
                    {
                        loading_Image.fillAmount = 0;
                        loadingTips_Text.text = loadingTips[_curTipIndex];
                        ResetList02();
                        _randomLoad = GetData();
                        if (_randomLoad != null)
                        {
                            SimulateLoad(_randomLoad);
                            switch (_curTipIndex)
                            {
                                case 1:     //登陆界面loading条加载完毕
                                    J_timer.End();
                                    K_timer.Start();
                                    break;
                                case 2:     //剧情1的loading条加载完毕
                                    K_timer.End();
                                    L_timer.Start();
                                    break;
                                case 3:     //剧情2的loading条加载完毕
                                    L_timer.End();
                                    M_timer.Start();
                                    break;
                            }
                        }
                    }
                }
            }).SetEase(Ease);
        }
    }

    /// <summary>
    /// 点击开始游戏的按钮
    /// </summary>
    public void ClickStartBtn()
    {
        // Marks the story path, which ClickLoading logs differently, and shows the
        // loading-to-story object while DelayShowStory waits.
        isLoadToStory = true;
        loginObj.SetActive(false);
        loadToStoryObj.SetActive(true);
        StartCoroutine(DelayShowStory());
        N_timer.End();    //结算 N计时任务---N计时器
    }

    private IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(loadToLoginTime);

        // After loadToLoginTime, swaps to the login panel. An isTrialLevel value of 0, or no key
        // at all, shows the haveTrial variant; any other value shows noTrial.
        loadToStoryObj.SetActive(false);
        loginObj.SetActive(true);
        //侧弹出
        if (PlayerPrefs.GetInt("isTrialLevel") == 0)
        {
            haveTrial.SetActive(true);
            noTrial.SetActive(false);
        }
        else
        {
            haveTrial.SetActive(false);
            noTrial.SetActive(true);
        }
        // DOMoveY works in world space, bringing the popup to world y 0 over popupUpTime.
        popup.transform.DOMoveY(0, popupUpTime);

        O_timer.Start();    //加载到登陆界面 开启O任务---计时器
    }

    private IEnumerator DelayShowStory()
    {
        // After loadToStoryTime, shows the current slide and locks the story button for
        // storyInvalidTime.
        yield return new WaitForSeconds(loadToStoryTime);

        storyObj.SetActive(true);
        ShowStory(_curStoryIndex);
        StartCoroutine(StoryBtnDelay());

        P_timer.Start();    //P计时任务---计时器
    }

    /// <summary>
    /// 点击确定『跳转到玩家数据政策』的按钮
    /// </summary>
    public void ClickToggle()
    {
        Debug.Log(SureToggle.isOn);
    }

    /// <summary>
    /// 点击『StartBtn』按钮
    /// </summary>
    public void ClickLoginBtn()
    {
        // Without consent, the tip is shown for popupTipsTime. The activeSelf check stops repeated
        // taps from starting overlapping hide coroutines.
        if (SureToggle.isOn)
        {
            O_timer.End();        //结算 O计时任务---计时器
            LoadNextScene();
        }
        else
        {
            if (!PopupTips.activeSelf)
            {
                PopupTips.SetActive(true);
                StartCoroutine(Delay());
            }
        }
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(popupTipsTime);

        PopupTips.SetActive(false);
    }

    /// <summary>
    /// 点击『剧情』按钮
    /// </summary>
    public void ClickStoryBtn()
    {
        // A tap stops the current slide's auto-advance, so it cannot fire again during the fade.
        if (ClickStoryBtnDelayIe != null)
        {
            StopCoroutine(ClickStoryBtnDelayIe);
        }
        // Ends the timer for the slide just left and starts the next one's; indexes above 5 change
        // no timer.
        switch (_curStoryIndex)
        {
            case 0:
                P_timer.End();    //结算 P计时任务---计时器
                Q_timer.Start();  //Q计时任务---计时器
                break;
            case 1:
                Q_timer.End();    //结算 Q计时任务---计时器
                I_timer.Start();  //I计时任务---计时器
                break;
            case 2:
                I_timer.End();    //结算 I计时任务---计时器
                S_timer.Start();  //S计时任务---计时器
                break;
            case 3:
                S_timer.End();    //结算 S计时任务---计时器
                T_timer.Start();  //T计时任务---计时器
                break;
            case 4:
                T_timer.End();    //结算 T计时任务---计时器
                U_timer.Start();  //U计时任务---计时器
                break;
            case 5:
                U_timer.End();    //结算 U计时任务---计时器
                break;
        }
        _curStoryIndex++;
        // After the last sprite, the slideshow is hidden and the next scene loads. Otherwise the
        // image fades to transparent over hideTime, and ShowStory brings in the next image when
        // the fade completes.
        if (_curStoryIndex >= StorySprites.Count)
        {
            storyObj.SetActive(false);
            isLoadToStory = false;
            loadingTipsObj.SetActive(false);
            loadToStoryObj.SetActive(true);
            LoadNextScene();
        }
        else
        {
            DOTween.To(() => this.StorySprite.color.a, x => 
            {
                this.StorySprite.color = new Color(1, 1, 1, x);
            }, 0, hideTime).OnComplete(() => 
            {
                ShowStory(_curStoryIndex);
            });
        }
        // Locks the button on every advance, including the last.
        StartCoroutine(StoryBtnDelay());
    }

    private IEnumerator ClickStoryBtnDelay()
    {
        // A fixed three seconds of scaled time, separate from storyInvalidTime. E.g. with hideTime
        // 0.5 and storyInvalidTime 2, a tapped slide auto-advances 3.5 s after the tap, which is
        // 1.5 s after the button unlocks.
        yield return new WaitForSeconds(3);
        ClickStoryBtn();
    }

    private IEnumerator StoryBtnDelay()
    {
        // Disables the Button component rather than the object, so the image stays visible while
        // taps are ignored.
        nextObj.SetActive(false);
        this.StorySprite.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(storyInvalidTime);
        this.StorySprite.GetComponent<Button>().enabled = true;
        nextObj.SetActive(true);
    }

    /// <summary>
    /// 展示剧情
    /// </summary>
    private void ShowStory(int index)
    {
        this.StorySprite.sprite = StorySprites[index];
        // RGB is forced to white; only alpha animates, from its current value to 1 over showTime.
        DOTween.To(() => this.StorySprite.color.a, x =>
        {
            this.StorySprite.color = new Color(1, 1, 1, x);
        }, 1, showTime);
        // Restarting the auto-advance here gives each slide its own full three seconds from when
        // it starts fading in.
        if (ClickStoryBtnDelayIe != null)
        {
            StopCoroutine(ClickStoryBtnDelayIe);

        }
        ClickStoryBtnDelayIe = StartCoroutine(ClickStoryBtnDelay());
    }
}

/// <summary>
/// Serializable so the loading lists can be edited in the inspector. addProcess is a fraction of
/// the 0 to 1 fill; zero or below makes the step a pause of duration seconds.
/// </summary>
[System.Serializable]
public class RandomLoad
{
    public float duration;      //加载持续时间
    public float addProcess;    //加载增加进度
    public string tips;				//加载文本
}
