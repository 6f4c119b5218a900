/*
 * Runs the in-game sniper HUD. Button and keyboard input goes to the player props manager, or by
 * SendMessage to an item receiver, and the health, ammo, kill count, timer and item-slot displays
 * are redrawn when those values are reported. updateData rebuilds the helper arrows, the switch
 * button, the grenade button and the item slots from GameSetting. It runs again after item uses,
 * grenade throws, weapon swaps and hand changes, so counts and helpers stay current. Pause and
 * no-item overlays are created from prefabs under pauseUIParent, and isPauseUIOn blocks a second
 * one until OnContinue clears it through IPauseCallback. Most actions do nothing once
 * storyController.isOver is set.
 */
using UnityEngine;
using SFSM_Sniper_Zombie;
public class SnipUIManager : MonoBehaviour,IPauseCallback,IUIItemSlotCallback
{
	/// <summary>
	/// Receives the item and grenade actions as SendMessage calls, addressed by method name.
	/// </summary>
	public GameObject itemMessageReciever;
	
	public UISprite grenadeSprite;
	public UILabel grenadeNumLabel;
	public GameObject grenadeBtnObject;

	public Transform pauseUI;
	public Transform pauseUIParent;

	public PlayerPropsManager playerPropsManager;

	/// <summary>
	/// updateData points this at the throw method that matches the equipped grenade; the M key and
	/// _throwGrenade call it.
	/// </summary>
	private delegate void ThrowGrenade();
	private ThrowGrenade throwGrenade;

	public UISlider healthSlider;
	public UISlider proofSlider;
	public GameObject healthGameObject;
	public GameObject proofGameObject;

	public GameObject killNumObject;
	public GameObject missionTimeObject;
	public UILabel killNumLabel;
	public UILabel missionTimeLabel;

	public UISprite weapinSprite;
	public UILabel ammoLabel;
	public UILabel ammo2Label;
	public UISprite ammoBg;
	public UILabel hasGoldenClipSign;

	public GameObject warningObject;
	public Transform warningObjectParent;

	public SnipUIItemSlot[] itemSlots;

	public HurtFadeController hurtFadeController;

	public GameObject successSignObject;

	public GameObject failedSignObject;

	/// <summary>
	/// All of these fade out on success or failure. Start also looks for a child named
	/// "PauseSprite" under entry 3, so the array needs at least four entries.
	/// </summary>
	public GameObject[] hideUIs;

	public UIFont redNumFont;

	public NewZombieTypeController newZombieTypeController;

	/// <summary>
	/// Ensures hideNewZombieTypeController fades the panel and resumes the mission only once for
	/// each showing.
	/// </summary>
	private bool isNewZombieTypeControllerOn;

	public StoryController storyController;

	public HurtDirectorController hurtDirectorController;

	public UISprite killAllOrProtectSprite;

	public HeadShotUIController headShotUIController;

	public KillStreakUIController killStreakUIController;

	/// <summary>
	/// Set by OnChangeWeapon and read by OnBuyAmmo and CreateNoItemUI; OnBuyAmmo reads its fields
	/// directly, so a weapon change must be reported first.
	/// </summary>
	UserWeapon currentWeapon;

	public GameObject flyGoldOriginal;

	public bool hasProof;

	public CrossHairManager crossHairManager;

	public MissionNotificationController missionNotificationController;

	public GameObject ammoObject;

	public DogBitController dogBitController;
	public ClawController clawController;

	public GameObject switchWeaponHelperLeft;
	public GameObject switchWeaponHelperRight;
	public GameObject aimWeaponHelperLeft;
	public GameObject aimWeaponHelperRight;
	public GameObject switchBtn;

	/// <summary>
	/// True while an overlay opened by OnPause or CreateNoItemUI is up; only OnContinue clears it,
	/// and OnTutorialsPause neither checks nor sets it.
	/// </summary>
	private bool isPauseUIOn;

	public SFSM_Sniper_Zombie.StoryEnemyType enemyType{
		get;
		set;
	}
	
	// function : Use this for initialization
	void Start ()
	{	        
		isPauseUIOn = false;
		killNumLabel.text = "0";
		missionTimeLabel.text = "0:00";
		isEndlessSniper = false;
		// Every slot gets this manager as its callback before updateData fills the slots.
		foreach (SnipUIItemSlot itemSlot in itemSlots) {
			itemSlot.iUIItemSlotCallback = this;
		}
		updateData();
		// While the tutorial state is 28 or lower and tutorials are not over, the grenade button
		// and the pause sprite stay hidden.
		if(GameSetting.GetInstance().playerConfiguration.tutorialsState <= 28 && !GameSetting.GetInstance().isTutorialsOver)
		{
			grenadeBtnObject.SetActive(false);
			if(hideUIs[3].transform.FindChild("PauseSprite") != null)
			{
				hideUIs[3].transform.FindChild("PauseSprite").gameObject.SetActive(false);
			}
		}
	}

	public void updateData()
	{
		// The switch helper appears on the side opposite the aiming hand: with left-hand aim the
		// right helper shows. It needs a second weapon and the saved flag, which OnSwipWeapon
		// clears.
		if(GameSetting.GetInstance().secondWeapon!= null && GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper)
		{
			if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim)
			{
				switchWeaponHelperLeft.SetActive(false);
				switchWeaponHelperRight.SetActive(true);
			}else
			{
				switchWeaponHelperRight.SetActive(false);
				switchWeaponHelperLeft.SetActive(true);
			}
		}else
		{
			switchWeaponHelperRight.SetActive(false);
			switchWeaponHelperLeft.SetActive(false);
		}
		
		// The aim helper appears on the same side as the aiming hand; the first OnAim turns it
		// off.
		if(showAimHelper)
		{
			if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim)
			{
				aimWeaponHelperLeft.SetActive(true);
				aimWeaponHelperRight.SetActive(false);
			}else
			{
				aimWeaponHelperLeft.SetActive(false);
				aimWeaponHelperRight.SetActive(true);
			}
		}else
		{
			aimWeaponHelperLeft.SetActive(false);
			aimWeaponHelperRight.SetActive(false);
		}
		// Switching needs both a main and a second weapon, so the button hides if either is
		// missing.
		if(GameSetting.GetInstance().secondWeapon == null || GameSetting.GetInstance().mainWeapon == null)
		{
			switchBtn.SetActive(false);
		}else
		{
			switchBtn.SetActive(true);
		}
		string grenadeId = GameSetting.GetInstance().playerConfiguration.grenade.itemId;
	
		WeaponConfiguration.ShopItem temp_grenade = null;
		// The grenade's item id selects the throw method both for the button message and for the M
		// key or _throwGrenade. If the id is unknown, throwGrenade keeps its earlier value, which
		// may be null; then nothing is thrown.
		if(grenadeId == GameSetting.GetInstance().weaponConfiguration.normalGrenade.id)
		{
			temp_grenade = GameSetting.GetInstance().weaponConfiguration.normalGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwNormalGrenade";
			throwGrenade = throwNormalGrenade;
		}else if(grenadeId == GameSetting.GetInstance().weaponConfiguration.highGrenade.id)
		{
			temp_grenade = GameSetting.GetInstance().weaponConfiguration.highGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwHighGrenade";
			throwGrenade = throwHighGrenade;
		}else if(grenadeId == GameSetting.GetInstance().weaponConfiguration.burnGrenade.id)
		{
			temp_grenade = GameSetting.GetInstance().weaponConfiguration.burnGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwBurnGrenade";
			throwGrenade = throwBurnGrenade;
		}else
		{
			Debug.LogError("Empty grenade");
		}
		// The count shows green when at least one grenade is in the pack and red at zero; it is
		// hidden when the grenade id matched nothing.
		if(temp_grenade != null)
		{
			grenadeNumLabel.gameObject.SetActive(true);
			int grenadeNum = GameSetting.GetInstance().getPackItemNum(temp_grenade.id);
			grenadeNumLabel.text = grenadeNum.ToString();
			if(grenadeNum > 0){
				grenadeNumLabel.color = new Color(159.0f / 255.0f, 230.0f / 255.0f, 89.0f / 255.0f, 1.0f);
			}else{
				grenadeNumLabel.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
			}
		}else
		{
			grenadeNumLabel.gameObject.SetActive(false);
		}

		// In normal play, each configured slot maps its item id to one of four shop items. Slots
		// with a null or empty id are hidden, and an id matching none of the four leaves the slot
		// shown with a null item.
		if(!showZombieAttractToturial)
		{
			// The loop is bounded by the configuration's slot count, so itemSlots must be at least
			// that long.
			for(int i = 0; i < GameSetting.GetInstance().playerConfiguration.itemSlots.Length; i ++)
			{
				PlayerConfiguration.EquipSlot itemSlot = GameSetting.GetInstance().playerConfiguration.itemSlots[i];
				if(itemSlot != null && itemSlot.itemId != null && itemSlot.itemId.Length >0)
				{
					WeaponConfiguration.ShopItem temp = null;
					if(itemSlot.itemId == GameSetting.GetInstance().weaponConfiguration.headLargen.id)
					{
						temp = GameSetting.GetInstance().weaponConfiguration.headLargen;
					}
					if(itemSlot.itemId == GameSetting.GetInstance().weaponConfiguration.healthRecover.id)
					{
						temp = GameSetting.GetInstance().weaponConfiguration.healthRecover;
					}
					if(itemSlot.itemId == GameSetting.GetInstance().weaponConfiguration.timeFreeze.id)
					{
						temp = GameSetting.GetInstance().weaponConfiguration.timeFreeze;
					}
					if(itemSlot.itemId == GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget.id)
					{
						temp = GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
					}
					itemSlots[i].gameObject.SetActive(true);
					itemSlots[i].item = temp;
					itemSlots[i].updateData();
					// GetComponent first, so each health-recover slot gets only one
					// CheckHealthRecoverBtn, fed by playerPropsManager.
					if(itemSlots[i].gameObject.GetComponent<CheckHealthRecoverBtn>() == null && temp == GameSetting.GetInstance().weaponConfiguration.healthRecover)
					{
						CheckHealthRecoverBtn checkHealthRecoverBtn = itemSlots[i].gameObject.AddComponent<CheckHealthRecoverBtn>();
						checkHealthRecoverBtn.iPlayerState = playerPropsManager;
					}
				}else
				{
					itemSlots[i].gameObject.SetActive(false);
				}
			}
			zombieAttractHelper.SetActive(false);
		}else
		{
			// In the zombie-attract tutorial, only slot 0 is shown and it always holds the attract
			// target, whatever the configuration says; the helper stays up until the first throw
			// clears showZombieAttractHelper.
			for(int i = 0; i < GameSetting.GetInstance().playerConfiguration.itemSlots.Length; i ++)
			{
				if(i == 0)
				{
					itemSlots[i].gameObject.SetActive(true);
					itemSlots[i].item = GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
					itemSlots[i].updateData();
				}else
				{
					itemSlots[i].gameObject.SetActive(false);
				}
			}
			if(showZombieAttractHelper)
			{
				zombieAttractHelper.SetActive(true);
			}else
			{
				zombieAttractHelper.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.M))
		{
			// These key bindings mirror the on-screen buttons. They skip the isOver guard on
			// _throwGrenade.
			if(throwGrenade != null)
			{
				throwGrenade();
			}
		}
		// N, B, L and K pass the matching shop item to OnUserItem, the same path the slot buttons
		// use.
		if(Input.GetKeyUp(KeyCode.N))
		{
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.healthRecover);
		}
		if(Input.GetKeyUp(KeyCode.B))
		{
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.headLargen);
		}
		if(Input.GetKeyUp(KeyCode.L))
		{
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.timeFreeze);

		}
		if(Input.GetKeyUp(KeyCode.K))
		{
			OnUserItem(GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget);
		}
		if(Input.GetKeyUp(KeyCode.P))
		{
			OnPause();
		}
		
		if(Input.GetKeyUp(KeyCode.A))
		{
			OnBuyAmmo();
		}
		
		if(Input.GetKeyUp(KeyCode.I))
		{
			showWarningWord(null);
		}
		// Escape pauses only after the tutorials are over; P pauses at any time.
		if(Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
		{
			OnPause();
		}

		// The notification fires only on the frame showLuckAmmo turns from false to true, and only
		// while the stored counter is below 2, so it appears at most twice per counter.
		if(!lastShowLuckAmmo && showLuckAmmo && GameSetting.GetInstance().isTutorialsOver && GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes < 2)
		{
			luckOfAmmoNotify.SetActive(true);
			GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes ++;
		}


		if(lastShowLuckAmmo && !showLuckAmmo)
		{
			luckOfAmmoNotify.SetActive(false);
		}
		// Remembers this frame's value so the next frame can detect the change.
		lastShowLuckAmmo = showLuckAmmo;

	}

	public bool showLuckAmmo{
		get{
			return playerPropsManager.showLuckAmmo;
		}
	}

	private bool lastShowLuckAmmo;

	public GameObject luckOfAmmoNotify;
	
	/// <summary>
	/// Picks the message by the item's runtime type, using separate type checks. A null item
	/// matches none of them, so only the refresh at the end runs. The closing updateData redraws
	/// counts after any use.
	/// </summary>
	public void OnUserItem(WeaponConfiguration.ShopItem item)
	{
		if(!storyController.isOver)
		{
			if(item is WeaponConfiguration.HeadLargen)
			{
				itemMessageReciever.SendMessage("useHeadLargen");
			}
			if(item is WeaponConfiguration.HealthRecover)
			{
				itemMessageReciever.SendMessage("healthRecover");
			}
			if(item is WeaponConfiguration.TimeFreeze)
			{
				itemMessageReciever.SendMessage("timeFreeze");
			}
			
			if(item is WeaponConfiguration.ZombieAttractTarget)
			{
				itemMessageReciever.SendMessage("throwZombieAttracTarget");
				// The first attract throw hides the tutorial helper arrow and redraws the slots at
				// once.
				if(showZombieAttractHelper)
				{
					showZombieAttractHelper = false;
					updateData();
				}
			}
			if(item is WeaponConfiguration.NormalGrenade)
			{
				itemMessageReciever.SendMessage("throwNormalGrenade");
			}
			
			if(item is WeaponConfiguration.HighGrenade)
			{
				itemMessageReciever.SendMessage("throwHighGrenade");
			}
			
			if(item is WeaponConfiguration.BurnGrenade)
			{
				itemMessageReciever.SendMessage("throwBurnGrenade");
			}
			
			updateData();
		}
	}
	/// <summary>
	/// updateData names this method as the grenade button's message target; it throws and then
	/// refreshes the count label.
	/// </summary>
	public void throwNormalGrenade()
	{
		if(!storyController.isOver)
		{
			itemMessageReciever.SendMessage("throwNormalGrenade");
			updateData();
		}
	}
	public void throwHighGrenade()
	{
		if(!storyController.isOver)
		{
			itemMessageReciever.SendMessage("throwHighGrenade");
			updateData();
		}
	}
	public void throwBurnGrenade()
	{
		if(!storyController.isOver)
		{
			itemMessageReciever.SendMessage("throwBurnGrenade");
			updateData();
		}
	}

	private bool _showZombieAttractToturial;
	/// <summary>
	/// Setting this to true also turns the helper on, while setting it to false leaves the helper
	/// unchanged; neither takes effect until updateData runs.
	/// </summary>
	public bool showZombieAttractToturial{
		get{
			return _showZombieAttractToturial;
		}
		set{
			_showZombieAttractToturial = value;
			if(_showZombieAttractToturial)
			{
				showZombieAttractHelper = true;
			}
		}
	}

	public bool showAimHelper;
	public bool showZombieAttractHelper;
	public GameObject zombieAttractHelper;

	/// <summary>
	/// Does nothing in trial levels. Otherwise it opens at most one overlay, placed at z -15 in
	/// front of the HUD, and pauses the props manager.
	/// </summary>
	public void OnPause()
	{
		if(GameSetting.isTrialLevel)
		{
			return;
		}
		if(isPauseUIOn == false && this.gameObject.activeSelf && !storyController.isOver)
		{
			Transform uiPause = Instantiate(pauseUI);
			uiPause.gameObject.name = "PauseUI_C";
			uiPause.parent = pauseUIParent;
			uiPause.localScale = new Vector3(1,1,1);
			uiPause.localPosition = new Vector3(0,0,-15);
			uiPause.gameObject.SetActive(true);
			uiPause.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
			if(playerPropsManager != null)
			{
				playerPropsManager.OnPause();
			}
			isPauseUIOn = true;
		}
	}
	/// <summary>
	/// Opens the overlay at z 0 without checking or setting isPauseUIOn and without pausing the
	/// props manager.
	/// </summary>
	public void OnTutorialsPause()
	{
		if(!storyController.isOver)
		{
			Transform uiPause = Instantiate(pauseUI);
			uiPause.gameObject.name = "PauseUI_C";
			uiPause.parent = pauseUIParent;
			uiPause.localScale = new Vector3(1,1,1);
			uiPause.localPosition = new Vector3(0,0,0);
			uiPause.gameObject.SetActive(true);
			uiPause.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
		}
	}
	
	/// <summary>
	/// The IPauseCallback hook for closing an overlay; it clears the flag so another pause can
	/// open.
	/// </summary>
	public void OnContinue()
	{
		isPauseUIOn = false;
		if(playerPropsManager != null)
		{
			playerPropsManager.OnContinue();
		}
	}
	public void OnExit()
	{
		// Exits only once the tutorial state is past 48, resetting the time scale to normal before
		// loading "GamePanel".
		if(GameSetting.GetInstance().playerConfiguration.tutorialsState > 48)
		{
			Time.timeScale = 1.0f;
			playerPropsManager.OnGameExit();
			LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
		}
	}
	public void OnStartFire()
	{
		if(!storyController.isOver)
		{
			playerPropsManager.OnStartFire();
		}
	}
	/// <summary>
	/// Has no isOver check, so firing can always be stopped.
	/// </summary>
	public void OnStopFire()
	{
		playerPropsManager.OnStopFire();
	}

	public void _throwGrenade()
	{
		if(!storyController.isOver && throwGrenade != null)
		{
			throwGrenade();
		}
	}
	public void OnReload()
	{
		if(!storyController.isOver)
		{
			playerPropsManager.OnReload();
		}
	}
	public void OnAim()
	{
		if(!storyController.isOver)
		{
			playerPropsManager.OnAim();
		}
		// The aim helper is cleared even after the mission ends.
		if(showAimHelper)
		{
			showAimHelper = false;
			updateData();
		}
	}
	public void OnSwipWeapon()
	{
		if(!storyController.isOver)
		{
			playerPropsManager.OnSwipWeapon();
			GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper = false;
			updateData();
		}
	}

	/// <summary>
	/// A negative proofRate means no armour: the proof bar hides and the health bar moves to y -30.
	/// Nothing here restores them later.
	/// </summary>
	public void OnUpdateHp(float healthRate,float proofRate)
	{
		healthSlider.sliderValue = healthRate;
		
		proofSlider.sliderValue = proofRate;
		
		if(proofRate < 0)
		{
			proofGameObject.SetActive(false);
			healthGameObject.transform.localPosition = new Vector3(healthGameObject.transform.localPosition.x,-30,0);
		}
	}
	
	/// <summary>
	/// Shows remaining over total: num 7 with sum 10 gives "3/10". Below 6 remaining the label
	/// turns red and gets a new TweenScale, from 15 to 10 over 0.3 s, on each call.
	/// </summary>
	public void OnUpdateKillNum(int num,int sum)
	{
		killNumLabel.text = (sum -num).ToString() + "/" +sum.ToString();
		if((sum - num) < 6)
		{
			killNumLabel.font = redNumFont;
			TweenScale scaleIn = killNumLabel.gameObject.AddComponent<TweenScale>();
			scaleIn.duration = 0.3f;
			scaleIn.from = new Vector3(15.0f,15.0f,1.0f);
			scaleIn.to = new Vector3(10.0f,10.0f,1.0f);
		}
	}

	/// <summary>
	/// Negative time is clamped to 0 and fractions are dropped: 75.8 gives "1:15" and 5 gives
	/// "0:05". Under 11 seconds the label turns red and pulses.
	/// </summary>
	public void OnUpdateTime(float time)
	{
		if(time < 0)
		{
			time = 0;
		}
		int second = (int)time;
		string minite_str = (second / 60).ToString();
		int second_mod = second % 60;
		string second_str = second_mod.ToString();
		if(second_mod < 10)
		{
			second_str = "0" + second_str;
		}
		missionTimeLabel.text = minite_str + ":" + second_str;
		if(time < 11)
		{
			TweenScale scaleIn = missionTimeLabel.gameObject.AddComponent<TweenScale>();
			scaleIn.duration = 0.3f;
			scaleIn.from = new Vector3(15.0f,15.0f,1.0f);
			scaleIn.to = new Vector3(10.0f,10.0f,1.0f);
			missionTimeLabel.font = redNumFont;
		}
	}
	public void OnUpdateWeapon(string name)
	{
	}
	/// <summary>
	/// Max is capped at 999, so ammo 12 with max 1500 shows "12/" and "999". With a golden clip the
	/// max is left blank and the sign is shown; infinite ammo shows "=".
	/// </summary>
	public void OnUpdateAmmo(int ammo, int max, bool isInfinity, bool hasGoldenClip)
	{
		ammoBg.spriteName = "bullets";
		if(max > 999)
		{
			max = 999;
		}
		if(isInfinity == false)
		{
			if(hasGoldenClip == false)
			{
				ammoLabel.text = string.Empty+ammo+"/";
				ammo2Label.text = max.ToString();
				hasGoldenClipSign.gameObject.SetActive(false);
			}else
			{
				ammoLabel.text = string.Empty+ammo+"/";
				ammo2Label.text = string.Empty;
				hasGoldenClipSign.gameObject.SetActive(true);
			}
		}else{
			ammoLabel.text = "=";
			ammo2Label.text = string.Empty;
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Splits the fuel value into whole and hundredths parts, truncating: 3.5 shows "3." and "50".
	/// With a golden clip it shows "=" and keeps the sign hidden.
	/// </summary>
	public void OnUpdateOil(float ammo, bool hasGoldenClip)
	{
		ammoBg.spriteName = "oilFrame";
		if(hasGoldenClip == false)
		{
			int intValue = (int)ammo;
			int floatValue = (int)((ammo - intValue) * 100);
			ammoLabel.text = string.Empty+intValue+".";
            ammo2Label.text = floatValue.ToString();
			hasGoldenClipSign.gameObject.SetActive(false);
		}else
		{
			ammoLabel.text = "=";
			ammo2Label.text = string.Empty;
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}

	public bool isEndlessSniper { get; set; }

	public void setStoryType(SFSM_Sniper_Zombie.StoryType type,SFSM_Sniper_Zombie.StoryEnemyType enmyType){
		// Killing stories hide the timer; every other story type hides the kill counter.
		if(type == SFSM_Sniper_Zombie.StoryType.KillingStory)
		{
			missionTimeObject.SetActive(false);
		}else
		{
			killNumObject.SetActive(false);
		}
		if(enmyType == StoryEnemyType.SmallGunNormalZombie){
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		}else{
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		}
		enemyType = enmyType;
	}
	
	/// <summary>
	/// Spawns a fresh warning prefab at the parent's origin for each call and plays the alert clip
	/// through NGUI.
	/// </summary>
	public void showWarningWord(string word)
	{
		GameObject warning = Instantiate(warningObject);
		warning.transform.parent = warningObjectParent;
		warning.transform.localPosition = new Vector3(0,0,0);
		warning.transform.localScale = new Vector3(1,1,1);
		NGUITools.PlaySound(alertClip);
	}

	public AudioClip alertClip;


	public void showMissionWords(string[] words)
	{
		// Reads words[0], so the array needs at least one element.
		Debug.Log("showMissionWords:"+words.Length + " 1:"+words[0]);
		missionNotificationController.ShowNotification(words);
	}
	
	public void OnHurt(int hp)
	{
		hurtFadeController.startHurt(hp);
	}
	
	
	public void OnUpdateSensitivity(float val)
	{
		playerPropsManager.OnUpdateSensitivity();
	}
	public void OnUpdateMusicState(bool isOn)
	{
		playerPropsManager.updateMusicState();
	}
	public void OnUpdateSoundState(bool isOn)
	{
		// Uses the saved setting instead of the argument; the pause overlay writes that setting
		// before calling here.
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
		{
			NGUITools.soundVolume = 1.0f;
		}else
		{
			NGUITools.soundVolume = 0.0f;
		}
	}
	
	public void OnUpdateLeftHandAimState(bool isOn)
	{
		// Re-lays out the left and right controls, then redraws so the helpers switch sides.
		GetComponent<LeftRightUIController>().OnUpdateDate();
		updateData();
	}

	public void ShowSuccessSignObject()
	{
		// Turns off the hurt fade on this object, then fades each HUD group to alpha 0 over 0.5 s.
		GetComponent<HurtFadeController>().enabled = false;
		foreach(GameObject item in hideUIs)
		{
			TweenAlphaGroup.Begin(item,0.5f,0.0f);
		}
		successSignObject.SetActive(true);
	}

	public void ShowFailedSignObject()
	{
		GetComponent<HurtFadeController>().enabled = false;
		foreach(GameObject item in hideUIs)
		{
			TweenAlphaGroup.Begin(item,0.5f,0.0f);
		}
		failedSignObject.SetActive(true);
	}

	public void OnChangeWeapon(string name)
	{
		weapinSprite.spriteName = name;
		currentWeapon = GameSetting.GetInstance().weaponWithName(name);
	}

	/// <summary>
	/// Fades the panel in to 0.8 alpha and pauses the props manager until
	/// hideNewZombieTypeController runs.
	/// </summary>
	public void ShowNewZombieTypeController(string[] zombies)
	{
		isNewZombieTypeControllerOn = true;
		newZombieTypeController.gameObject.SetActive(true);
		newZombieTypeController.snipUIManager = this;
		newZombieTypeController.setZombies(zombies);
		TweenAlpha alpha = newZombieTypeController.gameObject.AddComponent<TweenAlpha>();
		alpha.duration = 0.5f;
		alpha.from = 0.0f;
		alpha.to = 0.8f;
		playerPropsManager.OnPause();
	}

	public void hideNewZombieTypeController()
	{
		if(isNewZombieTypeControllerOn)
		{
			TweenAlpha alpha = newZombieTypeController.gameObject.AddComponent<TweenAlpha>();
			alpha.duration = 0.5f;
			alpha.from = 0.8f;
			alpha.to = 0.0f;
			playerPropsManager.OnContinue();
			storyController.continueMission();
			// The 0.5 s delay matches the fade-out, so the panel is destroyed after it disappears.
			Destroy(newZombieTypeController.gameObject,0.5f);
			isNewZombieTypeControllerOn = false;
		}
	}

	public void GotHurt(float angle)
	{
		hurtDirectorController.GotHurt(angle);
	}


	public void ShowHeadShot(int gold)
	{
		headShotUIController.ShowHeadShot(gold);
		// Plays the headshot sound only when it is not already playing, so it never overlaps
		// itself.
		if(playerPropsManager.headShootSource.isPlaying == false && GameSetting.GetInstance().playerConfiguration.isSoundOn)
		{
			playerPropsManager.headShootSource.Play();
		}
	}

	public void OnChangeFireRate(float fireRate)
	{
		headShotUIController.fireRate = fireRate;
	}

	public void OnUpdateKillStreak(int num)
	{
		killStreakUIController.ShowKillStreak(num);
	}

	public void OnBuyAmmo()
	{
		if(GameSetting.isTrialLevel)
		{
			return;
		}
		// The checks are short-circuited, so buyAmmo, which may spend cash, runs only for
		// non-melee weapons with no golden clip equipped and under 999 rounds.
		if(!currentWeapon.isMelee && GameSetting.GetInstance().playerConfiguration.goldenClip.itemId.Length <= 0 && playerPropsManager.currentAmmo() < 999 && GameSetting.GetInstance().buyAmmo(currentWeapon))
		{
			Resource source = currentWeapon.buyAmmoResource();
			GameObject target = Instantiate(flyGoldOriginal);
			target.transform.parent = weapinSprite.transform.parent;
			// A flying-gold effect shows the cost, offset by (-100, -40, 5) from the weapon icon.
			target.transform.localPosition = weapinSprite.transform.localPosition + new Vector3(-100.0f,-40.0f,5);
			target.transform.localScale = new Vector3(1,1,1);
			target.GetComponent<FlyingGoldController>().startNegativeAnim(source.cash,0.5f);
			playerPropsManager.updateWeaponAmmo();
			if(GameSetting.GetInstance().playerConfiguration.isSoundOn){

				AudioSource.PlayClipAtPoint(Resources.Load("audio/buy_bullet") as AudioClip, playerPropsManager.transform.position);

			}
		}
	}


	public void setTouchDisable()
	{
		// Turns off mouse, touch and keyboard input on the main UI camera.
		UICamera ca = UICamera.mainCamera.GetComponent<UICamera>();
		ca.useMouse = false;
		ca.useTouch = false;
		ca.useKeyboard = false;
	}
	
	public void OnNoAmmo()
	{
		// Adds the blinking tween only once, however often ammo runs out.
		if(ammoObject.GetComponent<TweenAlphaGroup>() == null)
		{
			ammoObject.AddComponent<TweenAlphaGroup>();
		}
	}
	public void ShowBit()
	{
		dogBitController.ShowBit();
	}

	public void ShowClaw(bool isLeft)
	{
		clawController.ShowClaw(isLeft);
	}
	

	public AudioClip btn1;
	public AudioClip btn2;
	public AudioClip back;
	public void PlayButton1Sound()
	{
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
		{
			
			AudioSource.PlayClipAtPoint(btn1, playerPropsManager.transform.position);
			
		}
	}
	public void PlayButton2Sound()
	{
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
		{
			
			AudioSource.PlayClipAtPoint(btn2, playerPropsManager.transform.position);
			
		}
	}
	public void PlayButtonBackSound()
	{
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
		{

			AudioSource.PlayClipAtPoint(back, playerPropsManager.transform.position);

		}
	}

	public void CreateNoItemUI(itemType type, WeaponConfiguration.ShopItem item)
	{
		// For bullets, the prompt is skipped while the player has at least 5 cash.
		if(type == itemType.bullet && GameSetting.GetInstance().playerConfiguration.resource.cash >= 5)
		{
			return;
		}
		// Uses the same gate as OnPause and also sets isPauseUIOn, so a pause and this prompt
		// never stack.
		if(isPauseUIOn == false && this.gameObject.activeSelf && !storyController.isOver)
		{
			GameObject obj = Instantiate(Resources.Load("prefabs/NoItemInGameUI")) as GameObject;
			NewNoItemInGame _pauseui = obj.GetComponent<NewNoItemInGame>();
            _pauseui.SetItemType(type, currentWeapon, item);
			_pauseui.transform.parent = pauseUIParent;
			_pauseui.transform.localScale = new Vector3(1, 1, 1);
			_pauseui.transform.localPosition = new Vector3(0, 0, -15);
			if(playerPropsManager != null)
			{
				playerPropsManager.OnPause();
			}
			_pauseui._iPauseCallback = this;
			isPauseUIOn = true;
		}
	}
}
