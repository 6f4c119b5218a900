using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Weapon screen: pages through the weapons, opens the buy dialog for the chosen one, equips it
/// and shows the shortage dialog. The dialog objects are hidden templates cloned on use.
/// </summary>
public class WeaponManagerLogic : MonoBehaviour {

	public GameObject weaponBuyConfirmObject;
	public GameObject luckOfMoneyObject;

	public UILabel weaponName;
	public UISprite weaponSprite;
	public UIWeaponStarController star;
	public UILabel currentWeapon;
	public GameObject buyButton;
	public GameObject equipButton;
	public UILabel cashLabel;
	public UILabel goldLabel;

	UserWeapon[] weapons;
	int index;

	void Awake () {
		weaponBuyConfirmObject.SetActive(false);
		luckOfMoneyObject.SetActive(false);
		// Same list as GameEntry.GetVideoGunId, so GameEntry.gunid indexes it.
		List<UserWeapon> list = new List<UserWeapon>();
		foreach(UserWeapon u in GameSetting.GetInstance().weapons){
			if(GameSetting.GetInstance().isChris || u.hasWeapon() || (u.name != "AK47_2" && u.name != "Shotgun_2" && u.name != "zuolun_2")){
				list.Add(u);
			}
		}
		weapons = list.ToArray();
	}

	// Opens on the equipped weapon, or on the video gun with its dialog when the map asked for it.
	void Start () {
		UserWeapon main = GameSetting.GetInstance().mainWeapon;
		for(int i = 0; i < weapons.Length; i++){
			if(main != null && weapons[i].id == main.id){
				index = i;
			}
		}
		if(GameEntry.toVideoClick){
			GameEntry.toVideoClick = false;
			index = GameEntry.gunid;
			OnBuy();
		}
		updateWeaponData(true);
	}

	public void OnNext(){
		index = (index + 1) % weapons.Length;
		updateWeaponData(false);
	}

	public void OnPrev(){
		index = (index + weapons.Length - 1) % weapons.Length;
		updateWeaponData(false);
	}

	// Buy, unlock or upgrade dialog for the chosen weapon.
	public void OnBuy(){
		WeaponBuyConfirmLogic dialog = open(weaponBuyConfirmObject).GetComponent<WeaponBuyConfirmLogic>();
		dialog.weaponManagerLogic = this;
		dialog.weapon = weapons[index];
		dialog.updateData();
	}

	public void OnEquip(){
		GameSetting.GetInstance().mainWeapon = weapons[index];
		GameSetting.GetInstance().save();
		updateWeaponData(true);
	}

	public void ShowLuckOfMoney(Resource resource){
		LuckOfMoneyController luck = open(luckOfMoneyObject).GetComponent<LuckOfMoneyController>();
		luck.pushNotificationObject = gameObject;
		luck.resource = resource;
		luck.updateData();
	}

	// Sent back by the shortage dialog's bank button.
	public void OnPushToBankLuckOfMoney(){
		toBank("bank");
	}

	public void OnPushToBankLuckOfMoneyCash(){
		toBank("bank_cash");
	}

	void toBank(string bank){
		LevelController.GetInstance().transmitObject = bank;
		LevelController.GetInstance().loadLevel("shop");
	}

	// Shows the chosen weapon and the equipped one; withWallet also the cash and gold.
	public void updateWeaponData(bool withWallet){
		UserWeapon w = weapons[index];
		UserWeapon main = GameSetting.GetInstance().mainWeapon;
		weaponName.text = w.showName;
		weaponSprite.spriteName = w.name;
		star.setStar(w.maxLevel, w.hasWeapon() ? w.level + 1 : 0);
		currentWeapon.text = main != null ? main.showName : "";
		buyButton.SetActive(!w.isTopLevel);
		equipButton.SetActive(w.hasWeapon() && (main == null || main.id != w.id));
		if(withWallet){
			cashLabel.text = GameSetting.GetInstance().playerConfiguration.resource.cash.ToString();
			goldLabel.text = GameSetting.GetInstance().playerConfiguration.resource.gold.ToString();
		}
	}

	GameObject open(GameObject template){
		GameObject o = Instantiate(template);
		o.transform.parent = template.transform.parent;
		o.SetActive(true);
		return o;
	}
}
