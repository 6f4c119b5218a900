/*
 * Shows a confirmation dialog for buying, unlocking or upgrading one UserWeapon. A caller sets
 * weapon and then calls updateData, which fills the labels, stars, price and stat bars and chooses
 * which buy buttons stay visible. OnConfirm pays through weapon.buy, while OnVideoUnlock and
 * OnUpgrade pay by watching ads through AdTool. Each path destroys the dialog and tells
 * weaponManagerLogic to equip or refresh. Update also closes the dialog on Escape once the
 * tutorial is over, and keeps the free-cash button in step with the shared ad countdown.
 */
using System;
using UnityEngine;
using LitJson;

public class WeaponBuyConfirmLogic : MonoBehaviour {

	public WeaponManagerLogic weaponManagerLogic;
	/**
	 * 购买准备的武器
	 */ 
	public UserWeapon weapon;
	/**
	 *说明文字显示
	 */ 
	public UILabel description;
	public UILabel priceLabel;
	public UISprite priceSprite;
	public UISprite weaponSprite;
	public UILabel weaponName;


	public WeaponUIProgress damageProgress;
	public WeaponUIProgress accProgress;
	public WeaponUIProgress fireProgress;
	public WeaponUIProgress reloadProgress;
	public WeaponUIProgress clipProgress;

	public UISprite damageProgressBg;
	public UISprite accProgressBg;
	public UISprite fireProgressBg;
	public UISprite reloadProgressBg;
	public UISprite clipProgressBg;
	public float maxProcessBgWidth = 137f;

	public UIWeaponStarController star;

	public bool isBuyOrUnlock;

	public AudioClip successClip;

	public UILabel damageLabel;

	public GameObject buyButton;
	public GameObject videoBuyButton;

	public GameObject videoUpgradeButton;
	public UILabel videoTimes;



	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		//90%正常人习惯点返回键取消 但是可能有部分人会习惯性点一下确认...也会取消..
		if (Input.GetKeyUp (KeyCode.Escape)) {
			//教学阶段不开放
			if (GameSetting.GetInstance ().isTutorialsOver) {
				OnClose ();
			}
		}

		UpdateCountDown();
	}

	/**
	 * 外界调用 更新数据
	 */ 
	public void updateData(){
		if (weapon != null) {
			string abilityType = "buy";

			if(!weapon.hasWeapon()){
				star.setStar(weapon.maxLevel,0);

			}else{
				// An owned weapon shows level + 1 stars, so level 0 shows one star.
				star.setStar(weapon.maxLevel,weapon.level+1);
			}




			isBuyOrUnlock = true;
			if(weapon.isLocked){
				abilityType = "unlock";
				isBuyOrUnlock = true;
			}

			// Ownership wins over the lock: an owned weapon is always "upgrade" and clears
			// isBuyOrUnlock.
			if(weapon.hasWeapon()){
				abilityType = "upgrade";
				isBuyOrUnlock = false;
			}


			description.text = "Are you sure to " + abilityType + "?";
			
			// The price shows cash whenever cash is above 0; otherwise it shows gold, even when
			// gold is also 0.
			if(weapon.nextLevelResource.cash > 0){
				priceSprite.spriteName = "cash";
				priceLabel.text = weapon.nextLevelResource.cash.ToString();
			}else{
				priceSprite.spriteName = "gold";
				priceLabel.text = weapon.nextLevelResource.gold.ToString();
			}

			priceSprite.MakePixelPerfect();
			
			
			weaponName.text = weapon.showName;
			weaponSprite.spriteName = weapon.name;
			
			// 计算 背景长度 .. 计算 物理属性 因为换算关系一样 注意 每一个数据应该点击后都是1
			damageProgressBg.transform.localScale = new Vector3((float) weapon.maxRdamage * maxProcessBgWidth + 11,13,0);
			// Each background width is ratio × maxProcessBgWidth + 11, so a max ratio of 0.5 gives
			// 0.5 × 137 + 11 = 79.5.
			accProgressBg.transform.localScale = new Vector3((float)weapon.maxRacc * maxProcessBgWidth + 11, 13,0);
			fireProgressBg.transform.localScale = new Vector3((float)weapon.maxRfireRate * maxProcessBgWidth + 11, 13,0);
			reloadProgressBg.transform.localScale = new Vector3((float)weapon.maxRreloadRate * maxProcessBgWidth + 11, 13,0);
			clipProgressBg.transform.localScale = new Vector3((float)weapon.maxRammo * maxProcessBgWidth + 11, 13,0);

			//清除的等比
			damageProgress.nextLevelRate = 0;
			accProgress.nextLevelRate = 0;
			fireProgress.nextLevelRate = 0;
			reloadProgress.nextLevelRate = 0;
			clipProgress.nextLevelRate = 0;
			//赋值物理数据
			accProgress.rate = (float) weapon.NextLevelRacc;
			fireProgress.rate = (float) weapon.NextLevelRfireRate;
			reloadProgress.rate = (float) weapon.NextLevelRreloadRate;
			clipProgress.rate = (float) weapon.NextLevelRammo;

			// Damage appears as a number in damageLabel rather than as a bar rate.
			damageLabel.text = weapon.NextLevelRdamage.ToString();

			// An owned weapon with a negative level hides every buy control, except id "20001". An
			// unowned weapon that needs videos takes the video path, which can finish the unlock
			// at once.
			if (weapon.hasWeapon() && weapon.level < 0 && weapon.id != "20001")
			{
				FirstUpgrade();
			}
			else if (!weapon.hasWeapon() && weapon.needVideoTimes > 0)
			{
				videoUpgradeButton.SetActive(false);
				UpdateVideoTimes();
			}
			else
			{
				//一般方式
				videoBuyButton.SetActive(false);
				videoUpgradeButton.SetActive(false);
			}
		}
	}

	/*
	 * 初期修改
	 */

	private void FirstUpgrade()
	{
		buyButton.SetActive(false);
		videoUpgradeButton.SetActive(false);
		videoBuyButton.SetActive(false);
		priceLabel.gameObject.SetActive(false);
		priceSprite.gameObject.SetActive(false);
	}

	private void UpdateVideoTimes()
	{
		// Once enough videos are watched, this grants the weapon at level 0, equips it and closes
		// the dialog. Otherwise it shows progress such as "2/3".
		if (weapon.nowVideoTimes >= weapon.needVideoTimes) {
			weapon.UpgradeSu(weapon.id,0);
			weaponManagerLogic.OnEquip();
			GameObject.Destroy(this.gameObject);
		} else {
			videoTimes.text = weapon.nowVideoTimes + "/" + weapon.needVideoTimes;
		}

	}


	/*
	 * 关闭
	 */
	public void OnClose(){
		GameObject.Destroy (this.gameObject);
	}
	/**
	 * 点击确认之后 确认逻辑
	 */ 
	public void OnConfirm(){

		if (weapon != null) {
			

			if(!weapon.buy()){
				weaponManagerLogic.ShowLuckOfMoney(weapon.nextLevelResource);
			}else{
				NGUITools.PlaySound(successClip, 1f, 1f);
				//是购买后 就是装备 升级购买 就是刷新
				if(isBuyOrUnlock){
					weaponManagerLogic.OnEquip();
				}else{
					weaponManagerLogic.updateWeaponData(true);
				}
			}

		}
		// The dialog is destroyed in every case, including a failed purchase or a null weapon.
		GameObject.Destroy (this.gameObject);
	}


	/*
	 * 解锁
	 */
	public void OnVideoUnlock(){
		AdTool.AdShowType adShowType = AdTool.AdShowType.VideoAd05;
		// "SCOPED RIFLE" and any name not listed use VideoAd05.
		switch (weapon.showName) {
		case "SCOPED RIFLE":
			break;
		case ".44 MAGNUM":
			adShowType = AdTool.AdShowType.VideoAd06;
			break;
		case "CHAINSAW":
			adShowType = AdTool.AdShowType.VideoAd07;
			break;
		}
		AdTool.ShowAdAndVideo (adShowType, 999, () => {
			// The view is counted before UpdateVideoTimes, which may destroy this dialog.
			weapon.nowVideoTimes ++;
			NGUITools.PlaySound (successClip, 1f, 1f);
			UpdateVideoTimes ();
			AdMangager.Instance.StartWatchAdGetGunCountDown ();
		}, null);
	}

	/*
	 * 进阶
	 */
	public void OnUpgrade()
	{
		AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd08, 999, ()=> {
			NGUITools.PlaySound(successClip, 1f, 1f);
			GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.UPGRADE_WEAPON);
			// The level rises by one only inside the ad callback, which also closes the dialog.
			weapon.UpgradeSu(weapon.id,weapon.level + 1);
			weaponManagerLogic.updateWeaponData(true);
			GameObject.Destroy (this.gameObject);
		}, null);
	}


	public UILabel CashCountdownLabel;

	public UISprite CashSprite;
	public UISprite CashSprite02;

	public GameObject FreeCashBtn;


	void UpdateCountDown()
	{
		// Runs every frame, but only while the button is shown and AdMangager has an instance.
		if(FreeCashBtn.activeSelf && AdMangager.Instance != null)
		{
			// A countdown below 0.05 counts as finished. Above that, "f0" rounds the seconds, so
			// 12.6 shows "13", and the collider stays off so the button cannot be tapped.
			if(AdMangager.WatchAdGetGunCountDown>=0.05f)
			{
				if(!CashCountdownLabel.gameObject.activeSelf)
				{
					CashCountdownLabel.gameObject.SetActive(true);
				}
				CashCountdownLabel.text = AdMangager.WatchAdGetGunCountDown.ToString("f0");
				CashSprite.GetComponent<UISprite>().color = Color.gray;
				CashSprite02.GetComponent<UISprite>().color = Color.gray;
				FreeCashBtn.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				if(CashCountdownLabel.gameObject.activeSelf)
				{
					CashCountdownLabel.gameObject.SetActive(false);
				}
				CashSprite.GetComponent<UISprite>().color = Color.white;
				CashSprite02.GetComponent<UISprite>().color = Color.white;
				FreeCashBtn.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

}
