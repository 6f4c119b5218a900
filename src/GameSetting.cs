using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Central game state: the shop and mission data from Resources, the player's save from PlayerPrefs
/// (key "PlayerConfiguration", JSON), the player's weapons, and this session's flags.
/// </summary>
public class GameSetting {
	public enum BANK_SOURCE {
		BOTTOMPANEL,
		MAP
	}

	public const string SAVE_KEY = "PlayerConfiguration";
	static GameSetting instance;

	// True while a trial level lends the player a weapon with endless ammo.
	public static bool isTrialLevel;

	public WeaponConfiguration weaponConfiguration;
	public StaticMissionContent staticMissionContent;
	public PlayerConfiguration playerConfiguration;
	public UserWeapon[] weapons;
	public DailyTaskController dailyTaskController = new DailyTaskController();

	// This session only.
	public BANK_SOURCE bankSource;
	public int failTimes;
	public bool needPopupSpecialOff = true;
	public bool notShowAdThisSession = true;   // the first map visit comes from the start scene
	public int vungleShowedState;

	public static GameSetting GetInstance() {
		if (instance == null) {
			instance = new GameSetting();
			instance.refreshGameSetting();
			// The watch-ad counts start afresh on a new day, before any screen reads them.
			AdMangager.IsNewDay();
		}
		return instance;
	}

	// Reloads the data and the save, and builds the weapons again.
	public void refreshGameSetting() {
		weaponConfiguration = JsonMapper.ToObject<WeaponConfiguration>((Resources.Load("WeaponConfiguration") as TextAsset).text);
		staticMissionContent = JsonMapper.ToObject<StaticMissionContent>((Resources.Load("StaticMissionContent") as TextAsset).text);
		string text = PlayerPrefs.GetString(SAVE_KEY, "");
		playerConfiguration = text.Length > 0 ? JsonMapper.ToObject<PlayerConfiguration>(text) : new PlayerConfiguration();
		weapons = new UserWeapon[weaponConfiguration.weapons.Length];
		for (int i = 0; i < weapons.Length; i++) {
			weapons[i] = new UserWeapon(weaponConfiguration.weapons[i], this);
		}
	}

	public void save() {
		PlayerPrefs.SetString(SAVE_KEY, JsonMapper.ToJson(playerConfiguration));
	}

	// Starts a new save; clearAll also drops every other pref (gift bags, video counts, first visit).
	public void reset(bool clearAll) {
		if (clearAll) {
			PlayerPrefs.DeleteAll();
		}
		playerConfiguration = new PlayerConfiguration();
		save();
	}

	// The Chris event runs when its weapons are configured.
	public bool isChris {
		get { return weaponWithName("AK47_2") != null; }
	}

	public bool isTutorialsOver {
		get { return playerConfiguration.tutorialsState > 48; }
	}

	public bool GetIsTrialLevel() {
		return isTrialLevel;
	}

	// A new day brings new daily tasks and a free spin.
	public void checkTime() {
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		if (playerConfiguration.lastDay != today) {
			playerConfiguration.lastDay = today;
			playerConfiguration.freeSpinCount = 1;
			dailyTaskController.newDay();
			save();
		}
	}

	public void addGold(int gold) {
		playerConfiguration.resource.gold += gold;
		save();
	}

	public void addCash(int cash) {
		playerConfiguration.resource.cash += cash;
		save();
	}

	public UserPack.PackItem GetPackItem(string id) {
		foreach (UserPack.PackItem item in playerConfiguration.pack.pack) {
			if (item.id == id) {
				return item;
			}
		}
		return null;
	}

	public int getPackItemNum(string id) {
		UserPack.PackItem item = GetPackItem(id);
		return item == null ? 0 : item.num;
	}

	public void addPackItem(UserPack.PackItem item) {
		List<UserPack.PackItem> list = new List<UserPack.PackItem>(playerConfiguration.pack.pack);
		list.Add(item);
		playerConfiguration.pack.pack = list.ToArray();
	}

	// Charges the weapon's ammo price and adds its ammo (the chainsaw's goes to the fuel); false when short.
	public bool buyAmmo(UserWeapon weapon) {
		Resource price = weapon.buyAmmoResource();
		if (!playerConfiguration.resource.isEnough(price)) {
			return false;
		}
		playerConfiguration.resource -= price;
		if (weapon.name == "electricSaw") {
			playerConfiguration.oil += weapon.buyAmmoCount;
		} else {
			weapon.addAmmo();
		}
		save();
		return true;
	}

	// Charges the item's price and adds one to the pack; false when short.
	public bool buyItem(WeaponConfiguration.ShopItem item) {
		if (!playerConfiguration.resource.isEnough(item.resource)) {
			return false;
		}
		playerConfiguration.resource -= item.resource;
		UserPack.PackItem packItem = GetPackItem(item.id);
		if (packItem == null) {
			addPackItem(new UserPack.PackItem(item.id, 1, 0));
		} else {
			packItem.num++;
		}
		save();
		return true;
	}

	public bool unlockSlot(PlayerConfiguration.EquipSlot slot) {
		if (!playerConfiguration.resource.isEnough(slot.resource)) {
			return false;
		}
		playerConfiguration.resource -= slot.resource;
		slot.unlockState = 1;
		save();
		return true;
	}

	// Grants the gold and cash of the payment with this sku and marks a paying player.
	public void OnPaySuccess(string sku) {
		List<WeaponConfiguration.Payment> all = new List<WeaponConfiguration.Payment>(weaponConfiguration.payments);
		all.AddRange(weaponConfiguration.specialOffPayments);
		WeaponConfiguration.Payment payment = all.Find(p => p.sku == sku);
		if (payment != null) {
			playerConfiguration.resource.gold += payment.resource.gold;
			playerConfiguration.resource.cash += payment.resource.cash;
			playerConfiguration.isRMBPlayer = true;
			save();
		}
	}

	public UserWeapon weaponWithName(string name) {
		return Array.Find(weapons, w => w.name == name);
	}

	public UserWeapon weaponWithId(string id) {
		return Array.Find(weapons, w => w.id == id);
	}

	// The weapons in the equipped weapon slots, or null; setting one equips it.
	public UserWeapon mainWeapon {
		get { return weaponWithId(playerConfiguration.leftWeapon.itemId); }
		set { playerConfiguration.leftWeapon.itemId = value == null ? "" : value.id; }
	}

	public UserWeapon secondWeapon {
		get { return playerConfiguration.rightWeapon.unlockState == 1 ? weaponWithId(playerConfiguration.rightWeapon.itemId) : null; }
		set { playerConfiguration.rightWeapon.itemId = value == null ? "" : value.id; }
	}

	// True when a weapon the player does not own is unlocked and affordable.
	public bool hasNewWeapon() {
		return Array.Exists(weapons, w => !w.hasWeapon() && !w.isLocked && playerConfiguration.resource.isEnough(w.nextLevelResource));
	}

	// Empties the weapon slots that hold a weapon the player does not own (the trial's lent gun).
	public void SetGunNull() {
		foreach (PlayerConfiguration.EquipSlot slot in new PlayerConfiguration.EquipSlot[] { playerConfiguration.leftWeapon, playerConfiguration.rightWeapon }) {
			UserWeapon w = weaponWithId(slot.itemId);
			if (w != null && !w.hasWeapon()) {
				slot.itemId = "";
			}
		}
		save();
	}

	// Equips a bought item where it belongs: grenade, golden clip, the second weapon slot or a free item slot.
	public void tryEquipCharacter(WeaponConfiguration.ShopItem item) {
		PlayerConfiguration p = playerConfiguration;
		WeaponConfiguration c = weaponConfiguration;
		if (item.id == c.normalGrenade.id || item.id == c.highGrenade.id || item.id == c.burnGrenade.id) {
			p.grenade.itemId = item.id;
		} else if (item.id == c.goldenClip.id) {
			p.goldenClip.itemId = item.id;
		} else if (weaponWithId(item.id) != null) {
			if (p.rightWeapon.unlockState == 1 && p.rightWeapon.itemId.Length == 0 && p.leftWeapon.itemId != item.id) {
				p.rightWeapon.itemId = item.id;
			}
		} else if (!Array.Exists(p.itemSlots, s => s.itemId == item.id)) {
			PlayerConfiguration.EquipSlot free = Array.Find(p.itemSlots, s => s.unlockState == 1 && s.itemId.Length == 0);
			if (free != null) {
				free.itemId = item.id;
			}
		}
		save();
	}
}
