/*
 * Drives the mission-map hub screen of a Unity game built on NGUI. Awake and Start read the
 * GameSetting singleton and PlayerPrefs to decide which side buttons, tutorial or story mission
 * buttons and one-time popups to show, and whether to queue an ad. GenerateStory picks which
 * missions appear and gives each a random non-overlapping spot, which it saves in
 * playerConfiguration.missionInfoList so later visits reuse it. Update polls Escape, a
 * press-and-hold timer, the online-reward countdown and the free-cash cooldown each frame. The
 * button handlers mostly hand off to LevelController, setting static or transmitObject values
 * before a scene load so the next scene can read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameEntry : MonoBehaviour
{
    private static bool isShowAd = true;

    /// <summary>
    /// Seconds the rate button must stay pressed before Update calls OpenGiftDialog; giftOpenTimer
    /// counts up toward it.
    /// </summary>
    const float OpenTrigger = 4;
    
    public UIRoot root;

    /// <summary>
    /// Flipped by OnDebug, which shows or hides debugMissionGameObject to match.
    /// </summary>
    public bool debugMission;
	
    /// <summary>
    /// Prefab that generateDebugStory clones once per static mission; it must carry a
    /// DebugMapButton component.
    /// </summary>
    public GameObject mapButton;
	public Transform mapButtonPanel;
	/// <summary>
	/// The four map-button prefabs GenerateStory picks from by mission.type; each must carry a
	/// MapButton component.
	/// </summary>
	public GameObject killAllMapButton;
	public GameObject protectMapButton;
	public GameObject bossMapButton;
	public GameObject timeLimitMapButton;
    
	public GameObject debugMissionGameObject;
	public Transform debugMapButtonPanel;

	public GameObject missionInfoObject;
	public Transform missionInfoParent;

	public TopBarLogic topBarLogic;

	public NewWeaponNotification newWeaponNotification;
	public UISprite newSprite;

	public GameObject spinnerBtn;
	public GameObject bankBtn;
	public GameObject tvBtn;
	public GameObject goldenBarBtn;
	
	public bool canGoBack = false;

	public GameObject clickMask;
	public GameObject clickMask2;

	public GameObject fromFirstLoadObject;

	public GameObject vungleButton;

	public GameObject vungleGold;

	public GameObject vungleGoldFlyObject;
	
	public GameObject vungleGoldWord;

	public GameObject topBarGoldObject;
	public GameObject topBarCashObject;

	public Transform vungleGoldWordParent;

	bool showVungle=false;

	/// <summary>
	/// Gold granted by OnClickVungleGold and written into the vungleGoldWord label.
	/// </summary>
	public int vungleGoldNum=0;

	public GameObject spinnerNewSignObject;

	public GameObject ratePopupObject;

	public GameObject specialOffObject;

	public Transform specialOffParent;
	
	public GameObject specialOffBtn;

	public GameObject specialOffBtn_1;
	public UISprite specialOffBtn_1_sprite;

	public GameObject dailyTaskObject;
	public GameObject dailyTaskBtn;

	public GameObject onlineRewardObject;
	public GameObject onlineRewardBtn;

	public GameObject failRecommendObject;

	public GameObject luckOfMoneyGameObject;

	public GameObject endlessSniperMissionGameObject;

	public GameObject chrisObject;
	/// <summary>
	/// Toggled together with chrisObject in Start according to GameSetting.isChris.
	/// </summary>
	public GameObject[] chrisSigns;

	/// <summary>
	/// On the first entry after install, FirstIntoGameEntry is still 0, so the gun is cleared and
	/// the key set to 1, which keeps this block from running again; isTrialLevel is forced false on
	/// every Awake either way.
	/// </summary>
	void Awake  () 
	{
		if(PlayerPrefs.GetInt("FirstIntoGameEntry",0)==0)
		{
			GameSetting.isTrialLevel = false;
			GameSetting.GetInstance().SetGunNull();
			PlayerPrefs.SetInt("isTrialLevel",1);
			PlayerPrefs.SetInt("FirstIntoGameEntry",1);
		}
		GameSetting.isTrialLevel = false;
	}
	/// <summary>
	/// adId is static, so a value set before this scene loads is still there; 1 may queue a
	/// table-screen ad once score_mission_success exceeds 3 (default 1, so a fresh install shows
	/// none), and both 1 and 2 are reset to 0 so the request is handled only once.
	/// </summary>
	void Start () 
	{
		if(adId==1)
		{
			if (PlayerPrefs.GetInt("score_mission_success",1) > 3) 
			{
				StartCoroutine(AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd01,0.2f));
			}
			adId=0;
		}
		else if(adId==2)
		{
			
			adId=0;
		}

		// Set when any popup opens during this Start, so the Chris tutorial further down is not
		// stacked on top of it.
		bool hasNextMessage = false;

		if(GameSetting.GetInstance().playerConfiguration.isSoundOn == true)
		{
			NGUITools.soundVolume = 1f;
		}
		else
		{
			NGUITools.soundVolume = 0f;
		}

		GameSetting.GetInstance().checkTime();

        generateDebugStory();

        Screen.lockCursor = false;
		Screen.showCursor = true;
		// bShowAD follows notShowAdThisSession: when that flag is set an ad is queued and
		// fromFirstLoadObject shown, and the flag is cleared right after so the next entry takes
		// the other path.
		bool bShowAD = true;

		if(GameSetting.GetInstance().notShowAdThisSession) {
			bShowAD = true;
			fromFirstLoadObject.SetActive(true);
		} else {
			bShowAD = false;
		}
		GameSetting.GetInstance().notShowAdThisSession = false;

		// All optional side buttons begin hidden; only the tutorialsState > 48 branch turns any of
		// them back on.
		vungleButton.SetActive(false);
		
		vungleGold.SetActive(false);

		specialOffBtn.SetActive(false);

		specialOffBtn_1.SetActive(false);

		dailyTaskBtn.SetActive(false);

		onlineRewardBtn.SetActive(false);

		// Three tiers by tutorialsState: above 48 the full map is built, 15 or less shows a single
		// tutorial button for mission 1, and 16 to 48 shows one for mission 2; both tutorial tiers
		// cancel the ad.
		if (GameSetting.GetInstance().playerConfiguration.tutorialsState > 48)
		{
			GenerateStory();
			
			if (GameSetting.GetInstance().playerConfiguration.completeMissionsCount >= 0 && PlayerPrefs.GetInt("GiftBag0",0) == 0)
			{
				specialOffBtn.SetActive(true);
			}
			
			// The second offer button stays while any of GiftBag1..3 is still 0; UpdateBag picks
			// the icon of the first unclaimed bag.
			if (GameSetting.GetInstance().playerConfiguration.completeMissionsCount >= 0 && (PlayerPrefs.GetInt("GiftBag1",0) == 0 || PlayerPrefs.GetInt("GiftBag2",0) == 0 || PlayerPrefs.GetInt("GiftBag3",0) == 0))
			{
				specialOffBtn_1.SetActive(true);

				UpdateBag();
			}

            if (!GameSetting.GetInstance().dailyTaskController.isAllCollect())
            {
				dailyTaskBtn.SetActive(true);
			}
			
			
			
			onlineRewardBtn.SetActive(true);
			
			
			if (GameSetting.GetInstance().dailyTaskController.hasCompletedMissionButNotGetReward())
			{
				// The scale tween makes the button pulse while a finished daily task still has an
				// uncollected reward.
				dailyTaskBtn.GetComponent<TweenScale>().enabled = true;
			}
			else 
			{
				dailyTaskBtn.GetComponent<TweenScale>().enabled = false;
			}
			
			// When the tween is switched off the rotation is reset to identity so the button does
			// not stay at whatever angle the tween last set.
			if (CountdownTimer.IsEnd()) 
			{
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = true;
			}
			else
			{
				onlineRewardBtn.transform.localRotation = Quaternion.identity;
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = false;
			}

			if(GameSetting.GetInstance().vungleShowedState == 1 || GameSetting.GetInstance().vungleShowedState == 3)
			{
				vungleButton.SetActive(false);
				
				vungleGold.SetActive(false);
				
				vungleGoldWord.GetComponent<UILabel>().text = vungleGoldNum.ToString();
			}
		}
		else if(GameSetting.GetInstance().playerConfiguration.tutorialsState <= 15)
		{  
			bShowAD = false;
			// Placed at the panel centre with z -1; missionIndex 1 matches what
			// OnStartTutorials0Story launches.
			GameObject button = null;
			button = GameObject.Instantiate(killAllMapButton);
			button.name = "Tutorials_Story_0";
			button.transform.parent = mapButtonPanel;
			button.transform.localScale = new Vector3(1f,1f,1f);
			button.transform.localRotation = Quaternion.identity;
			button.transform.localPosition = new Vector3(0,0,-1);
			button.GetComponent<MapButton>().missionIndex = 1;
		}
		else
		{
			bShowAD = false;
			GameObject button = null;
			button = GameObject.Instantiate(killAllMapButton);
			button.name = "Tutorials_Story_1";
			button.transform.parent = mapButtonPanel;
			button.transform.localScale = new Vector3(1f,1f,1f);
			button.transform.localRotation = Quaternion.identity;
			button.transform.localPosition = new Vector3(0,0,-1);
			button.GetComponent<MapButton>().missionIndex = 2;
		}
		
		// LevelController.transmitObject carries data across scene loads; a returning UserWeapon
		// opens the notification and the field is cleared so it is shown only once, and the ad is
		// cancelled so both do not appear together.
		if(LevelController.GetInstance().transmitObject != null && LevelController.GetInstance().transmitObject is UserWeapon)
		{
			hasNextMessage = true;
			newWeaponNotification.gameEntry = this;
			newWeaponNotification.setWeaponInfo((UserWeapon)LevelController.GetInstance().transmitObject);
			newWeaponNotification.gameObject.SetActive(true);
			LevelController.GetInstance().transmitObject = null;
			bShowAD = false;
		}
		else
		{
			// bFirstPop is false at this point, so the offer pops whenever needPopupSpecialOff is
			// set, tutorials are past 48 and GiftBag0 is unclaimed; OnSpecialOff clears
			// needPopupSpecialOff.
			bool bFirstPop = false;

			if(bFirstPop == false && GameSetting.GetInstance().needPopupSpecialOff && GameSetting.GetInstance().playerConfiguration.tutorialsState > 48 && PlayerPrefs.GetInt("GiftBag0",0) == 0) 
			{
				OnSpecialOff();
				hasNextMessage = true;
			}
		}

		if(GameSetting.GetInstance().hasNewWeapon()) {
			newSprite.gameObject.SetActive(true);
		} else {
			newSprite.gameObject.SetActive(false);
		}

		// Without a queued ad, a non-paying player past the tutorial gets one roll per new
		// completeMissionsCount; lastBigAdLevel is updated before the roll so re-entering at the
		// same count rolls nothing, and the integer Random.Range(0,2) returns 0 or 1, a 50%
		// chance.
		if (bShowAD)
		{
			StartCoroutine(showAd());
		}
		else if (!GameSetting.GetInstance().playerConfiguration.isRMBPlayer && GameSetting.GetInstance().playerConfiguration.tutorialsState > 48 && GameSetting.GetInstance().playerConfiguration.lastBigAdLevel < GameSetting.GetInstance().playerConfiguration.completeMissionsCount)
		{
			GameSetting.GetInstance().playerConfiguration.lastBigAdLevel = GameSetting.GetInstance().playerConfiguration.completeMissionsCount;
			if (UnityEngine.Random.Range(0,2) == 0)
			{
				StartCoroutine(showAd());
			}
		}

		if (GameSetting.GetInstance().playerConfiguration.freeSpinCount > 0)
		{
			spinnerNewSignObject.SetActive(true);
		}
		else 
		{
			spinnerNewSignObject.SetActive(false);
		}


		// Started by name, which is the form StopCoroutine("checkVungle") needs.
		StartCoroutine("checkVungle");

		// checkFailRecommend opens its popup, and resets failTimes, only after two or more
		// failures.
		if(checkFailRecommend())
		{
			hasNextMessage = true;
		}

		// The Chris tutorial starts only when no other popup opened, isChris is set, level exceeds
		// 1 and chrisTutorialsState is 3 or less; otherwise a state of 3 or less is reset to 0 so
		// an unfinished tutorial begins again on a later entry, while states above 3 are left
		// alone. GameObject.Find needs an active object named PlayerTutorials in the scene.
		if(!hasNextMessage && GameSetting.GetInstance().isChris && GameSetting.GetInstance().playerConfiguration.GetLevel() > 1 && GameSetting.GetInstance().playerConfiguration.chrisTutorialsState <= 3)
		{
			GameSetting.GetInstance().playerConfiguration.chrisTutorialsState = 1;
			GameObject.Find("PlayerTutorials").GetComponent<PlayerTutorialsController>().ShowChris();
			
			Debug.Log("ShowChris");
		}
		else if (GameSetting.GetInstance().playerConfiguration.chrisTutorialsState <= 3)
		{
			GameSetting.GetInstance().playerConfiguration.chrisTutorialsState = 0;
		}
		if (GameSetting.GetInstance().isChris)
		{
			chrisObject.SetActive(true);
			foreach (GameObject t in chrisSigns)
			{
				t.SetActive(true);
			}
		}
		else
		{
			chrisObject.SetActive(false);
			foreach (GameObject t in chrisSigns)
			{
				t.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Escape quits the app only when the top bar allows going back and the tutorial is over.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyUp (KeyCode.Escape))
		{
			if(topBarLogic.canGoBack() && GameSetting.GetInstance().isTutorialsOver)
			{
				Application.Quit();
			}
		}
		
		// OnPressRateBtn starts this timer and OnReleaseRateBtn cancels it, so OpenGiftDialog
		// fires only after an unbroken 4-second hold, about 240 frames at 60 fps.
		if (startOpenTimer) {
			giftOpenTimer += Time.deltaTime;

			if (giftOpenTimer >= OpenTrigger) {
				giftOpenTimer = 0;
				startOpenTimer = false;
				OpenGiftDialog();
			}
		}

		// Checked every frame so the button starts spinning as soon as the countdown ends, not
		// just on scene entry.
		if (CountdownTimer.IsEnd()) 
		{
			onlineRewardBtn.GetComponent<TweenRotation>().enabled = true;
		}
		else
		{
			onlineRewardBtn.transform.localRotation = Quaternion.identity;
			onlineRewardBtn.GetComponent<TweenRotation>().enabled = false;
		}

		UpdateCountDown();
	}

    /// <summary>
    /// Static request code read and cleared in Start; see the branches there for values 1 and 2.
    /// </summary>
    public static int adId;

    /// <summary>
    /// Set true by OnToVideoGun just before the weapon scene loads; being static, it survives the
    /// load.
    /// </summary>
    public static bool toVideoClick;
	/// <summary>
	/// Index into the filtered weapons array built by GetVideoGunId, not into GameSetting.weapons,
	/// or -1 when no weapon can be unlocked by video.
	/// </summary>
	public static int gunid;
    /// <summary>
    /// Filtered copy of GameSetting.weapons; indices shift whenever GetVideoGunId removes entries,
    /// so gunid is valid only against this array.
    /// </summary>
    UserWeapon[] weapons;
	public GameObject toVideoBtn;

    /// <summary>
    /// Each array holds two objects that SetShow turns on when gunid matches 3, 4 or 13; both need
    /// at least two elements.
    /// </summary>
    public GameObject[] gun3;
    public GameObject[] gun4;
    public GameObject[] gun13;
    /// <summary>
    /// Unity calls OnEnable after Awake and before Start, so the video-unlock button and its
    /// now/need counter are set before Start runs.
    /// </summary>
    void OnEnable()
    {
        gunid = GetVideoGunId();
        if (gunid != -1)
        {
            toVideoBtn.SetActive(true);
            SetShow(gunid);
            toVideoBtn.transform.FindChild("videotimes").GetComponent<UILabel>().text = string.Empty + weapons[gunid].nowVideoTimes + "/" + weapons[gunid].needVideoTimes;
        }
        else
        {
            toVideoBtn.SetActive(false);
        }

        if (AdMangager.GetMoneyIsActive())
            FreeCashBtn.SetActive(true);
        else
            FreeCashBtn.SetActive(false);
    }
    /// <summary>
    /// Each group is set independently, so any id other than 3, 4 or 13 hides all six objects.
    /// </summary>
    public void SetShow(int id)
    {
        if (id == 3)
        {
            gun3[0].SetActive(true);
            gun3[1].SetActive(true);
        }
        else
        {
            gun3[0].SetActive(false);
            gun3[1].SetActive(false);
        }
        if (id == 4)
        {
            gun4[0].SetActive(true);
            gun4[1].SetActive(true);
        }
        else
        {
            gun4[0].SetActive(false);
            gun4[1].SetActive(false);
        }
        if (id == 13)
        {
            gun13[0].SetActive(true);
            gun13[1].SetActive(true);
        }
        else
        {
            gun13[0].SetActive(false);
            gun13[1].SetActive(false);
        }
    }

    /// <summary>
    /// Without isChris, unowned weapons named AK47_2, Shotgun_2 and zuolun_2 are dropped from a
    /// copy. The first loop finds the first unowned weapon that needs videos; the second scans from
    /// there and keeps the last one that also has some progress. Example: [owned, A need 3 now 0, B
    /// need 2 now 1, C need 5 now 2] gives 1, then 2, then 3, so C at index 3 is returned; with no
    /// progress anywhere the first match is kept.
    /// </summary>
    int GetVideoGunId()
    {
        int gunId = -1;
        // The loop walks the original array while removing from this copy, so removals do not
        // shift the loop's indices.
        List<UserWeapon> newArray = new List<UserWeapon>(GameSetting.GetInstance().weapons);

        UserWeapon[] array = GameSetting.GetInstance().weapons;
        for (int i = 0; i < array.Length; i++)
        {
            UserWeapon u = array[i];
            if (!GameSetting.GetInstance().isChris)
            {
                if (!u.hasWeapon())
                {
                    if (u.name == "AK47_2" || u.name == "Shotgun_2" || u.name == "zuolun_2")
                    {
                        newArray.Remove(u);
                    }
                }
            }
        }

        weapons = newArray.ToArray();
        UserWeapon gun = null;
        UserWeapon gun2 = null;
         
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].hasWeapon() == false && weapons[i].needVideoTimes > 0)
            {
                gun = weapons[i];
                gunId = i;
                break;
            }
        }
        if (gunId == -1)
        {
            return -1;
        }

        gun2 = gun;
        for (int i = gunId; i < weapons.Length; i++)
		{			
			if(weapons[i].hasWeapon() == false && weapons[i].needVideoTimes>0 && weapons[i].nowVideoTimes > 0)
			{
				gun2=weapons[i];
				gunId=i;
			}
		}      
        return gunId;
    }

    /// <summary>
    /// Scene handlers below start an async load and show the top bar's loading overlay;
    /// OnCasinoTable instead uses the synchronous loadLevel with no overlay.
    /// </summary>
    public void OnEquipManager()
    {
        LevelController.GetInstance().loadLevelAsync("Equip");
        topBarLogic.showLoading();
    }

    public void OnWeaponManager()
    {
        LevelController.GetInstance().loadLevelAsync("weapon");
        topBarLogic.showLoading();
    }

    public void OnToVideoGun()
    {
        toVideoClick = true;
        LevelController.GetInstance().loadLevelAsync("weapon");
        topBarLogic.showLoading();
    }

    public void OnTools()
    {
        LevelController.GetInstance().loadLevelAsync("propsManager");
        topBarLogic.showLoading();
    }

	public void OnSlot()
	{
        LevelController.GetInstance().loadLevelAsync("slot");
        topBarLogic.showLoading();
	}

	public void OnCasinoTable()
	{
		LevelController.GetInstance().loadLevel("CasinoTable");
	}

	public void OnShop()
	{
		LevelController.GetInstance().loadLevelAsync("shop");
		topBarLogic.showLoading();
	}



	/// <summary>
	/// One button per static mission; x is -100 for even i and +100 for odd i, and y uses integer
	/// division, so i = 0 and 1 get y 90 and i = 6 and 7 get y 0. UIGrid.Reposition then lays the
	/// children out by the grid's own settings.
	/// </summary>
	public void generateDebugStory()
	{
		StaticMissionContent.Mission[] missions = GameSetting.GetInstance().staticMissionContent.missions;
		for(int i=0;i<missions.Length;i++)
		{
			Vector3 position = new Vector3((i % 2 * 2 - 1) * 100 , -(i / 2 - 3) * 30,-1);

			GameObject button = Instantiate(mapButton);
			button.GetComponent<DebugMapButton>().missionIndex = i;
			button.transform.parent = debugMapButtonPanel;
			button.transform.localPosition = position;
			button.transform.localScale = new Vector3(1,1,1);
        }
		debugMapButtonPanel.gameObject.GetComponent<UIGrid>().Reposition();
    }

	public void GenerateStory()
	{
		// #1 update story progress.
		RefreshMissionPosition();
		
		// #2 calculate total number of story button to generate.
		bool[] missionList = GameSetting.GetInstance().playerConfiguration.missionPrecess;
		// Entries 0 and 1 of missionPrecess are not counted as finished.
		int finishd = 0;
		for(int i=2;i<missionList.Length;i++)
		{
			if(missionList[i])
			{
				finishd ++;
			}
		}
		
		// Example with 40 entries and 10 finished: 10/40 × 4 = 1, so num = 3. Since at most length
		// − 2 entries are counted, the product stays below 4 and num is at most 5.
		int num = 2 + (int)(((float)finishd / missionList.Length) * 4);
		
		// No finished missions gives one button; four or more finished guarantee at least three,
		// e.g. 4 of 100 would otherwise give 2.
		if (finishd == 0) {
			num = 1;
		}

		if (finishd >= 4 && num <= 3) {
			num = 3;
		}
		
		Debug.Log("num:" + num);
		
		//#3 generate index list.
		int[] missionIndex = new int[num];
		// -1 marks a slot that the next passes must still fill.
		for(int i=0;i<num;i++)
		{
			missionIndex[i] = -1;
		}
		
		int d = 0;
		// Fills slots with the lowest unfinished indices from 2 upward, stopping once num slots
		// are used.
		for(int i=2;i<missionList.Length;i++)
		{
			if(!missionList[i])
			{
				missionIndex[d++] = i;
				if(d>=num)
				{
					break;
				}
			}
		}
		
		// Slots left empty, when fewer missions are unfinished than num, take an index from
		// missionInfoList that no other filled slot holds; the loop keeps overwriting, so the last
		// such entry in the list wins.
		for(int j=0;j<num;j++)
		{
			if(missionIndex[j] < 0)
			{
				bool find = false;
				
				foreach(PlayerConfiguration.MissionInfo missionInfo in GameSetting.GetInstance().playerConfiguration.missionInfoList)
				{
					bool isDifferent = true;
					for(int k=0;k<num;k++)
					{
						if((missionIndex[k] == missionInfo.index) && (missionIndex[k] > 0))
						{
							isDifferent = false;
						}
					}
					
					if(isDifferent)
					{
						missionIndex[j] = missionInfo.index;
						find = true;
					}
				}
				
				// Fallback draws an integer from 100 to 144 (upper bound exclusive) and redraws
				// until it differs from every other slot; missions must therefore have at least
				// 145 entries.
				if(!find)
				{
					// Draws again while another slot already holds the same mission.
					bool isSame = false;
					do
					{
						missionIndex[j] = UnityEngine.Random.Range(100,145);
						isSame = false;
						
						for(int k=0;k<num;k++)
						{
							if(k != j && missionIndex[k] == missionIndex[j])
							{
								isSame = true;
							}
						}
					}
					while(isSame);
				}
			}
		}
		
		for(int i=0;i<num;i++)
		{

			// A saved position is reused as is; x == 0 means nothing was saved, since
			// GetMissionPosition returns Vector2.zero on a miss, so a saved x of exactly 0 is also
			// placed afresh.
			Vector2 position = GetMissionPosition(missionIndex[i]);
			
			if(position.x == 0)
			{
				bool ok;
				do
				{
					// Keeps 110 units of margin from each edge; with a fixed width of 1136, x
					// ranges over ±458 and y over ±200.
					float maxX = this.root.GetFixedWidth()/2.0f - 110;
					position = new Vector2(UnityEngine.Random.Range(-maxX,maxX), UnityEngine.Random.Range(-200,200));
					
					ok = true;
					// Slots without a saved position are skipped here, but every slot placed
					// earlier in this loop was already saved by AddMissionPosition, so later
					// buttons also keep 150 units from earlier ones.
					for(int j=0;j<num;j++)
					{
						if(i != j)
						{
							Vector2 position_other = GetMissionPosition(missionIndex[j]);
							if(position_other.x != 0)
							{
								float dis = Vector2.Distance(position,GetMissionPosition(missionIndex[j]));
								if(dis <= 150)
								{
									ok = false;
									break;
								}
							}
						}
					}
					//check spinnerBtn position
					float dis2 = Vector2.Distance(position, spinnerBtn.transform.localPosition);
					if (dis2 <= 150) {
						ok = false;
					}
					//bank
					dis2 = Vector2.Distance(position, bankBtn.transform.localPosition);
					if (dis2 <= 150) {
						ok = false;
					}
					//tv
					dis2 = Vector2.Distance(position, tvBtn.transform.localPosition);
					if (dis2 <= 150) {
						ok = false;
					}
					//golden bar
					dis2 = Vector2.Distance(position, goldenBarBtn.transform.localPosition);
					if (dis2 <= 150) {
						ok = false;
					}
					//endlessSniper
					dis2 = Vector2.Distance(position, endlessSniperMissionGameObject.transform.localPosition);
					if (dis2 <= 150) {
						ok = false;
					}
					//check chris btn position
					dis2 = Vector2.Distance(position,chrisObject.transform.localPosition);
					if(dis2 <= 150){
						ok = false;
					}
				}
				while(!ok);
				
				// Saved so the button appears in the same spot on later visits; GameSetting.save
				// at the end writes it out.
				AddMissionPosition(missionIndex[i],position);
			}
			
			Debug.Log("missionIndex[i]:" + missionIndex[i]);
			// missionIndex values index missions directly, so each must be within that array.
			StaticMissionContent.Mission mission = GameSetting.GetInstance().staticMissionContent.missions[missionIndex[i]];
			GameObject button = null;
			if(mission.type == "boss")
			{
				button = GameObject.Instantiate(bossMapButton);
			}
			if(mission.type == "killAll")
			{
				button = GameObject.Instantiate(killAllMapButton);
			}
			if(mission.type == "protect")
			{
				button = GameObject.Instantiate(protectMapButton);
			}
			if(mission.type == "timeLimit")
			{
				button = GameObject.Instantiate(timeLimitMapButton);
			}
			
			button.transform.parent = mapButtonPanel;
			button.transform.localScale = new Vector3(1f,1f,1f);
			button.transform.localRotation = Quaternion.identity;
			button.transform.localPosition = new Vector3(position.x,position.y,-1);
			button.GetComponent<MapButton>().missionIndex = missionIndex[i];
			// killAll buttons are tinted by difficulty: 5 is red, 3 or 4 orange, anything lower
			// white.
			if (button.GetComponent<MapButton>().colorChangerSprie != null && mission.type == "killAll") {
				if (mission.difficulty == 5) {
					button.GetComponent<MapButton>().colorChangerSprie.color = new Color (1, 0, 0, 1);//Red Color
				} else if (mission.difficulty >= 3) {
					button.GetComponent<MapButton>().colorChangerSprie.color = new Color (1, 0.73f, 0, 1);//Orange Color
				} else {
					button.GetComponent<MapButton>().colorChangerSprie.color = new Color (1, 1, 1, 1);//White Color
				}
			}
		}

		spinnerBtn.SetActive(true);
		
		GameSetting.GetInstance().save();
		
	}
	
	/// <summary>
	/// Also creates an empty list when it is null. Returns the first entry whose index matches, or
	/// Vector2.zero, which callers read as no saved position.
	/// </summary>
	private Vector2 GetMissionPosition(int index)
	{
		if(GameSetting.GetInstance().playerConfiguration.missionInfoList == null)
		{
			GameSetting.GetInstance().playerConfiguration.missionInfoList = new PlayerConfiguration.MissionInfo[0];
		}
		
		foreach(PlayerConfiguration.MissionInfo missionInfo in GameSetting.GetInstance().playerConfiguration.missionInfoList)
		{
			if(missionInfo.index == index)
			{
				return new Vector2(missionInfo.x,missionInfo.y);
			}
		}
		return Vector2.zero;
	}
	
	
	/// <summary>
	/// Arrays cannot grow, so the list is copied, extended and written back as a new array; there
	/// is no duplicate check, and GetMissionPosition would return the earlier entry first.
	/// </summary>
	private void AddMissionPosition(int index, Vector2 position)
	{
		Debug.Log("AddMissionPosition :" + index);
		List<PlayerConfiguration.MissionInfo> list = new List<PlayerConfiguration.MissionInfo>(GameSetting.GetInstance().playerConfiguration.missionInfoList);
		PlayerConfiguration.MissionInfo missionInfo = new PlayerConfiguration.MissionInfo();
		missionInfo.index = index;
		missionInfo.x = position.x;
		missionInfo.y = position.y;
		list.Add(missionInfo);
		
		GameSetting.GetInstance().playerConfiguration.missionInfoList = list.ToArray();
		
	}
	
	/// <summary>
	/// Makes missionInfoList non-null before GenerateStory iterates over it.
	/// </summary>
	private void RefreshMissionPosition()
	{
		if(GameSetting.GetInstance().playerConfiguration.missionInfoList == null)
		{
			GameSetting.GetInstance().playerConfiguration.missionInfoList = new PlayerConfiguration.MissionInfo[0];
		}
	}
	
	/// <summary>
	/// The chained assignment stores the mission in the static LevelController.nextMission before
	/// its scene is loaded behind a loading scene.
	/// </summary>
	public void OnStartStory(int index)
	{
		StaticMissionContent.Mission mission = LevelController.nextMission = GameSetting.GetInstance().staticMissionContent.missions[index];
		
		Debug.Log("OnStartStory:" + index + " " + mission.scen);
		
		LevelController.GetInstance().loadLevelWithLoadingScen(mission.scen);
	}
	
	/// <summary>
	/// The window is named with a _C suffix, centred under missionInfoParent, and given its mission
	/// before UpdateUI is called.
	/// </summary>
	public void OnShowMissionInfo(int index)
	{
		StaticMissionContent.Mission mission = GameSetting.GetInstance().staticMissionContent.missions[index];
		
		GameObject infoWindow = GameObject.Instantiate(missionInfoObject);
		
		infoWindow.name = missionInfoObject.name + "_C";
		infoWindow.transform.parent = missionInfoParent;
		infoWindow.transform.localScale = new Vector3(1f,1f,1f);
		infoWindow.transform.localPosition = new Vector3(0,0,0);
		
		infoWindow.GetComponent<MissionInfoController>().mission = mission;
		infoWindow.GetComponent<MissionInfoController>().UpdateUI();
	}

	public void OnShowTutorials0MissionInfo()
	{
		OnShowMissionInfo(0);
	}
	
	public void OnShowTutorials1MissionInfo()
	{
		OnShowMissionInfo(1);
	}

	/// <summary>
	/// Launch missions 1 and 2, the indices Start gives the two tutorial map buttons.
	/// </summary>
	public void OnStartTutorials0Story()
	{
		OnStartStory(1);
	}
	
	public void OnStartTutorials1Story()
	{
		OnStartStory(2);
	}

	public void OnTest()
	{
		LevelController.GetInstance().loadLevelWithLoadingScen("street");
	}

	public void OnDebug()
	{
		this.debugMission = !debugMission;
		if(debugMission)
		{
			debugMissionGameObject.SetActive(true);
		}
		else
		{
			debugMissionGameObject.SetActive(false);
		}
	}
	
	public void OnSpinner()
	{
        LevelController.GetInstance().loadLevelAsync("Spinner");
		topBarLogic.showLoading();
	}
	
	public void OnProfile()
	{
		LevelController.GetInstance().loadLevelAsync("profile");
		topBarLogic.showLoading();
	}

	/// <summary>
	/// transmitObject tells the shop scene what to open ("bank" or "bank_cash"); only the
	/// bottom-panel and map handlers also record bankSource, and the luck-of-money variants leave
	/// it unchanged.
	/// </summary>
	public void OnPushToBank()
	{
        GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.BOTTOMPANEL;
		LevelController.GetInstance().transmitObject = "bank";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}
	public void OnPushToBankLuckOfMoney()
	{
		LevelController.GetInstance().transmitObject = "bank";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}
	public void OnPushToBankLuckOfMoneyCash()
	{
		LevelController.GetInstance().transmitObject = "bank_cash";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}
	public void OnPushToBankMap()
	{
		GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.MAP;
		LevelController.GetInstance().transmitObject = "bank";
		LevelController.GetInstance().loadLevel("shop");
		topBarLogic.showLoading();
	}
	public void OnPushToChris()
	{
		LevelController.GetInstance().loadLevel("ChrisWeapon");
		topBarLogic.showLoading();
	}

	/// <summary>
	/// Resets the saved settings, reloads them into GameSetting, then returns to the previous
	/// level.
	/// </summary>
	public void OnDebugReset()
	{
		GameSetting.GetInstance().reset(true);
        GameSetting.GetInstance().refreshGameSetting();
		LevelController.GetInstance().backLastLevel();
	}
	
	/// <summary>
	/// The one-second delay lets the scene settle, and the isLoadingLevel check skips the ad if a
	/// scene change began in the meantime; showAdLong does the same after 3.5 seconds.
	/// </summary>
	IEnumerator showAd()
	{
        yield return new WaitForSeconds(1f);
		if (!Application.isLoadingLevel) {
			ShowAD();
		}
	}

	public IEnumerator showAdLong()
	{
		
		yield return new WaitForSeconds(3.5f);
		if (!Application.isLoadingLevel) {
			ShowAD();
		}
	}

    void ShowAD()
    {
	}

	void ClickPlay()
	{
		if (!Application.isLoadingLevel) {
		}
	}
	
	void ClickRate()
	{
		if (!isOpenSuccess) {
		}
	}
	
	void ClickMore()
	{
	}
	public void OpenGiftDialog()
	{
		isOpenSuccess = true;
	}
	bool startOpenTimer;
	bool isOpenSuccess;
	float giftOpenTimer;
	void OnPressRateBtn()
	{
		startOpenTimer = true;
		giftOpenTimer = 0;
		isOpenSuccess = false;
	}
	void OnReleaseRateBtn()
	{
		startOpenTimer = false;
		giftOpenTimer = 0;
		
	}

	public void OnShowVungle()
	{
	}
	
	/// <summary>
	/// Counts the watched video in videoTimes before granting the gold.
	/// </summary>
	public void OnVungleAdEnd()
	{
		GameSetting.GetInstance().playerConfiguration.videoTimes ++;
		OnClickVungleGold();
	}
	
	/// <summary>
	/// The TweenPosition is destroyed so it cannot fight the iTween move. The path runs through
	/// world positions, with a midpoint two thirds of the way toward the gold label in x and 0.1
	/// above the start in y; example: label x 0.9 and start x -0.3 give 0.6 − 0.1 = 0.5. Gold is
	/// credited at once and the coroutine waits out the 1-second flight.
	/// </summary>
	public void OnClickVungleGold()
	{
		vungleGold.SetActive(false);

		GameObject.Destroy(vungleGoldFlyObject.GetComponent<TweenPosition>());
		
		vungleGoldFlyObject.GetComponent<VungleGoldTopController>().setFlyMode();
		
		vungleGoldFlyObject.transform.parent = vungleGoldWordParent;
		
		Vector3 v1 = topBarLogic.goldLabel.transform.position;
		float half1 = (v1.x *2/3);
		Vector3 v2 = vungleGoldFlyObject.transform.position;
		float half2 = half1+v2.x*1/3;
		
		Vector3 half = new Vector3(half2, v2.y+0.1f,0);
		Vector3[] path = new Vector3[3]{vungleGoldFlyObject.transform.position,half,topBarLogic.goldLabel.transform.position};
		iTween.MoveTo(vungleGoldFlyObject,iTween.Hash("path",path,"islocal",false,"easetype", iTween.EaseType.easeInQuad, "time", 1.0f));
		
		GameSetting.GetInstance().addGold(vungleGoldNum);
		
		StartCoroutine(addVungleGold());
	}
	
	/// <summary>
	/// Waits for the one-second flight to finish, then removes the flying object, pulses the
	/// top-bar gold and refreshes the shown totals.
	/// </summary>
	IEnumerator addVungleGold()
	{
		
		yield return new WaitForSeconds(1.0f);
		
		GameObject.Destroy(vungleGoldFlyObject);
		topBarGoldObject.GetComponent<TweenScale>().enabled = true;
		topBarLogic.updateUserInfo();
	}

	/// <summary>
	/// Clearing needPopupSpecialOff stops Start from auto-opening this offer again; z -140 puts the
	/// popup in front of the map, and updateData(0) loads the GiftBag0 offer.
	/// </summary>
	public void OnSpecialOff()
	{
		GameSetting.GetInstance().needPopupSpecialOff = false;
	
		GameObject t = Instantiate(specialOffObject);
		t.transform.parent = this.specialOffParent;
		t.transform.localPosition = new Vector3(0,0,-140);
		t.transform.localScale = new Vector3(1,1,1);
		t.GetComponent<SpecialOffPopupController>().gameEntry = this;
		t.GetComponent<SpecialOffPopupController>().updateData(0);
		t.SetActive(true);
	} 

	/// <summary>
	/// Shows the first unclaimed of bags 1 to 3, in the same order as UpdateBag; if all three are
	/// claimed, updateData is not called.
	/// </summary>
	public void OnSpecialOff_1()
	{
		GameSetting.GetInstance().needPopupSpecialOff = false;
		
		GameObject t = Instantiate(specialOffObject);
		t.transform.parent = this.specialOffParent;
		t.transform.localPosition = new Vector3(0,0,-140);
		t.transform.localScale = new Vector3(1,1,1);
		t.GetComponent<SpecialOffPopupController>().gameEntry = this;
		if (PlayerPrefs.GetInt("GiftBag1",0) == 0)
		{
			t.GetComponent<SpecialOffPopupController>().updateData(1);
		}
		else if (PlayerPrefs.GetInt("GiftBag2",0) == 0)
		{
			t.GetComponent<SpecialOffPopupController>().updateData(2);
		}
		else if (PlayerPrefs.GetInt("GiftBag3",0) == 0)
		{
			t.GetComponent<SpecialOffPopupController>().updateData(3);
		}


		t.SetActive(true);
	} 

	/// <summary>
	/// After a purchase, button visibility and top-bar totals are refreshed so claimed offers
	/// disappear.
	/// </summary>
	public void OnPaySuccess()
	{
		updateData();
		topBarLogic.updateUserInfo();
	}

	public void updateTopBar()
	{
		topBarLogic.updateUserInfo();
	}

	IEnumerator checkVungle()
	{
		yield return null;
	}
	
	/// <summary>
	/// Like the other popups, this one is placed under specialOffParent at z -140 and given this
	/// GameEntry for callbacks.
	/// </summary>
	public void OnDailyTasks()
	{
		GameObject dailyTaskViewObject = Instantiate(dailyTaskObject);
		
		dailyTaskViewObject.transform.parent = specialOffParent;

		dailyTaskViewObject.transform.localPosition = new Vector3(0,0,-140);
		
		dailyTaskViewObject.transform.localScale = new Vector3(1,1,1);
		
		dailyTaskViewObject.GetComponent<DailyTaskViewController>().gameEntry = this;
		
		dailyTaskViewObject.GetComponent<DailyTaskViewController>().updateData();
		
		dailyTaskViewObject.SetActive(true);
	}
	
	public void OnOnlineRewards()
	{
		GameObject onlineRewardsObject = Instantiate(onlineRewardObject);
		
		onlineRewardsObject.transform.parent = specialOffParent;
		
		onlineRewardsObject.transform.localPosition = new Vector3(0,0,-140);
		
		onlineRewardsObject.transform.localScale = new Vector3(1,1,1);
		
		onlineRewardsObject.GetComponent<OnlineRewardsViewController>().topBarLogic = this.topBarLogic;
		
		onlineRewardsObject.GetComponent<OnlineRewardsViewController>().gameEntry = this;
		onlineRewardsObject.GetComponent<OnlineRewardsViewController>().updateData();

		onlineRewardsObject.SetActive(true);
		
	}

	/// <summary>
	/// Repeats Start's side-button checks for the tutorialsState &gt; 48 tier, but also hides
	/// buttons whose condition no longer holds and resets dailyTaskBtn's scale, so a panel can call
	/// it after the player claims something. chrisSigns are left untouched.
	/// </summary>
	public void updateData()
	{
        if (GameSetting.GetInstance().isChris)
        {
            chrisObject.SetActive(true);
        }
        else
        {
            chrisObject.SetActive(false);
        }
        if (GameSetting.GetInstance().playerConfiguration.tutorialsState > 48)
		{

			if(GameSetting.GetInstance().playerConfiguration.completeMissionsCount >= 0 && PlayerPrefs.GetInt("GiftBag0",0) == 0)
			{
				specialOffBtn.SetActive(true);
			}
			else
			{
				specialOffBtn.SetActive(false);
			}

			if(GameSetting.GetInstance().playerConfiguration.completeMissionsCount >= 0 && (PlayerPrefs.GetInt("GiftBag1",0) == 0 || PlayerPrefs.GetInt("GiftBag2",0) == 0 || PlayerPrefs.GetInt("GiftBag3",0) == 0))
			{
				specialOffBtn_1.SetActive(true);

				UpdateBag();
			}
			else
			{
				specialOffBtn_1.SetActive(false);
			}

			if(!GameSetting.GetInstance().dailyTaskController.isAllCollect())
			{
				dailyTaskBtn.SetActive(true);
			}
			else
			{
				dailyTaskBtn.SetActive(false);
			}

			onlineRewardBtn.SetActive(true);

			
			if(GameSetting.GetInstance().dailyTaskController.hasCompletedMissionButNotGetReward())
			{
				dailyTaskBtn.GetComponent<TweenScale>().enabled = true;
			}
			else 
			{
				dailyTaskBtn.GetComponent<TweenScale>().enabled = false;
				dailyTaskBtn.transform.localScale = Vector3.one;
			}

			if(CountdownTimer.IsEnd())
			{
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = true;
			}
			else
			{
				onlineRewardBtn.transform.localRotation = Quaternion.identity;
				onlineRewardBtn.GetComponent<TweenRotation>().enabled = false;
			}
			
			if(GameSetting.GetInstance().vungleShowedState == 1 || GameSetting.GetInstance().vungleShowedState == 3)
			{
				vungleButton.SetActive(false);
				
				vungleGold.SetActive(false);
				
				vungleGoldWord.GetComponent<UILabel>().text = vungleGoldNum.ToString();
			}
			
			topBarLogic.updateUserInfo();
		}
	}
	
	/// <summary>
	/// Passes this GameObject to the controller and hands over the resource before calling
	/// updateData.
	/// </summary>
	public void ShowLuckOfMoney(Resource r)
	{
		GameObject luckOfMoneyViewObject = Instantiate(luckOfMoneyGameObject);
		
		luckOfMoneyViewObject.transform.parent = specialOffParent;
		
		luckOfMoneyViewObject.transform.localPosition = new Vector3(0,0,-140);
		
		luckOfMoneyViewObject.transform.localScale = new Vector3(1,1,1);
		
		luckOfMoneyViewObject.GetComponent<LuckOfMoneyController>().pushNotificationObject = this.gameObject;
		luckOfMoneyViewObject.GetComponent<LuckOfMoneyController>().resource = r;
		
		luckOfMoneyViewObject.GetComponent<LuckOfMoneyController>().updateData();
	}

	/// <summary>
	/// Picks a random recommendation with an integer range over the whole list; if the player
	/// already holds that pack item and it is not flagged isItem, one redraw comes from the first
	/// four entries, which must exist. failTimes is reset, so the popup comes at most once per two
	/// failures.
	/// </summary>
	public bool checkFailRecommend()
	{
		if(GameSetting.GetInstance().failTimes >= 2)
		{
			GameObject failRecommendViewObject = Instantiate(failRecommendObject);
			
			failRecommendViewObject.transform.parent = specialOffParent;
			
			failRecommendViewObject.transform.localPosition = new Vector3(0,0,-140);
			
			failRecommendViewObject.transform.localScale = new Vector3(1,1,1);
			
			failRecommendViewObject.GetComponent<FailRecommendViewController>().fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[UnityEngine.Random.Range(0,GameSetting.GetInstance().weaponConfiguration.failRecommendItems.Length)];
			
			if(GameSetting.GetInstance().getPackItemNum(failRecommendViewObject.GetComponent<FailRecommendViewController>().fItem.item.id) > 0 && !failRecommendViewObject.GetComponent<FailRecommendViewController>().fItem.isItem)
			{
				failRecommendViewObject.GetComponent<FailRecommendViewController>().fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[UnityEngine.Random.Range(0,4)];
			}
			
			failRecommendViewObject.GetComponent<FailRecommendViewController>().updateGameObject = this.gameObject;
			
			failRecommendViewObject.GetComponent<FailRecommendViewController>().updateData();
			failRecommendViewObject.SetActive(true);
			GameSetting.GetInstance().failTimes = 0;
			
			return true;
		}
		
		return false;
	}
	
	public void tryEquipAutomatic(WeaponConfiguration.ShopItem item)
	{
		GameSetting.GetInstance().tryEquipCharacter(item);
	}

	public void OnFreeGold()
	{
		topBarLogic.OnFreeGold();
	}

    public GameObject FreeCashBtn;
    /// <summary>
    /// The reward callback is passed to AdTool.ShowAdAndVideo; it grants 1500 cash, refreshes the
    /// top bar, counts the claim, updates the button's visibility from AdMangager and starts the
    /// cooldown.
    /// </summary>
    public void onBee()
    {
        Action reward = () =>
        {
            GameSetting.GetInstance().addCash(1500);
            topBarLogic.updateUserInfo();
            AdMangager.Instance.CreateToast("Get 1500 cash !");
            AdMangager.UpdateGetMoneyNum();
            FreeCashBtn.SetActive(AdMangager.GetMoneyIsActive());
            AdMangager.Instance.StartWatchAdGetMoneyCountDown();
        };
        AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd03, 999, reward);
    }
    public UILabel CashCountdownLabel;
    public UISprite CashSprite;
    /// <summary>
    /// While the cooldown is at least 0.05 s, the whole seconds are shown ("f0" rounds 12.6 to
    /// "13"), the sprite is greyed and the collider disabled; below that the label hides and the
    /// button becomes clickable again.
    /// </summary>
    void UpdateCountDown()
    {
        if (FreeCashBtn.activeSelf && AdMangager.Instance != null)
        {
            if (AdMangager.WatchAdGetMoneyCountDown >= 0.05f)
            {
                if (!CashCountdownLabel.gameObject.activeSelf)
                    CashCountdownLabel.gameObject.SetActive(true);
                CashCountdownLabel.text = AdMangager.WatchAdGetMoneyCountDown.ToString("f0");
                CashSprite.GetComponent<UISprite>().color = Color.gray;
                FreeCashBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if (CashCountdownLabel.gameObject.activeSelf)
                    CashCountdownLabel.gameObject.SetActive(false);
                CashSprite.GetComponent<UISprite>().color = Color.white;
                FreeCashBtn.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

	/// <summary>
	/// Activating clickMask2 blocks input to the panel until enablePanelEvent hides it.
	/// </summary>
	public void disablePanelEvent()
	{
		clickMask2.SetActive(true);
	}
	
	public void enablePanelEvent()
	{
        
		clickMask2.SetActive(false);
	}
    
	/// <summary>
	/// Clones endlessSniperMissionGameObject, the same object GenerateStory keeps mission buttons
	/// away from, under missionInfoParent at z -140.
	/// </summary>
	public void OnEndlessSniper()
	{
		Debug.Log("OnEndlessSniper");
		GameObject EndlessSniperViewObject = Instantiate(endlessSniperMissionGameObject);
		
		EndlessSniperViewObject.transform.parent = missionInfoParent;
		
		EndlessSniperViewObject.transform.localPosition = new Vector3(0,0,-140);
		
		EndlessSniperViewObject.transform.localScale = new Vector3(1,1,1);
		
		EndlessSniperViewObject.GetComponent<EndlessSniperMissionViewController>().gameEntry = this;
		EndlessSniperViewObject.GetComponent<EndlessSniperMissionViewController>().updateData();
	}

    public void showVideo()
    {
    }

    /// <summary>
    /// Picks the icon of the first unclaimed bag among GiftBag1..3, and hides the button once all
    /// three are claimed.
    /// </summary>
    public void UpdateBag()
    {
        if (PlayerPrefs.GetInt("GiftBag1",0) == 0)
        {
            specialOffBtn_1_sprite.spriteName = "dailyTaskIcon";
        }
        else if (PlayerPrefs.GetInt("GiftBag2", 0) == 0)
        {
            specialOffBtn_1_sprite.spriteName = "dailyTaskIcon02";
        }
        else if (PlayerPrefs.GetInt("GiftBag3", 0) == 0)
        {
            specialOffBtn_1_sprite.spriteName = "dailyTaskIcon03";
        }
        else
        {
            specialOffBtn_1.SetActive(false);
        }
    }

	bool isVideoReady(string videoName)
	{
		return false;
	}
}
