/*
 * Joins a WeaponConfiguration.Weapon definition with the player's progress, which is stored in the
 * GameSetting pack item that has the same id. A level of -1 means no pack item exists, so the
 * weapon is not owned. Current-stat getters index weapon.property by the level clamped to 0, and
 * the NextLevel getters use nextLevel, which is clamped to the last entry. buy, FreeBuy and
 * UpgradeSu write through setWeaponLevel, then read the level back and save. restAmmo reads and
 * writes the pack item's count, except during trial levels.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using SimpleJSON;


public class UserWeapon {

	GameSetting setting;
	public WeaponConfiguration.Weapon weapon;
	public int level;

	public UserWeapon(GameSetting setting){
		level = getWeaponLevel (weapon.id);
    }

	/// <summary>
	/// setting must be assigned before getWeaponLevel, because that call reads the pack through it.
	/// </summary>
	public UserWeapon(WeaponConfiguration.Weapon weapon, GameSetting setting) {
		this.weapon = weapon;
		this.setting = setting;
		level = getWeaponLevel (weapon.id);
	}
	/// <summary>
	/// Counts the videos watched for this weapon, persisted in PlayerPrefs under "VideoTimes" plus
	/// the weapon id.
	/// </summary>
	public int nowVideoTimes
    {
        get
        {
          return  PlayerPrefs.GetInt("VideoTimes" + weapon.id, 0); 
        }
        set
        {
			PlayerPrefs.SetInt("VideoTimes" + weapon.id, value);
        }
    }

	public int needVideoTimes
	{
        get
        {
            return weapon.needVideoTimes;
        }
   

	}

    public string description{
		get {
			return weapon.description;
		}
	}

	public int maxLevel {
		get {
			// The highest valid level is the last property index, so five entries give a maxLevel
			// of 4.
			return weapon.property.Length -1;
		}
	}

	public string id {
		get {
			return weapon.id;
		}
	}

	public string name {
		get {
			return weapon.name;
		}
	}

	public string showName {
		get {
			return weapon.showName;
		}
	}

	public int damage {
		get {
			return weapon.property[fixedLevelToIndex()].damage;
		}
	}

	public double fireRate {
		get {
			return weapon.property[fixedLevelToIndex()].fireRate;
		}
	}

	public double reloadRate {
		get {
			return weapon.property[fixedLevelToIndex()].reloadRate;
		}
	}

	public int ammo {
		get {
			return weapon.property[fixedLevelToIndex()].ammo;
		}
	}

	public double acc {
		get {
			return weapon.property[fixedLevelToIndex()].acc;
		}
	}

	//R stats
	public int Rdamage {
		get {
			return (int)(weapon.property [fixedLevelToIndex()].Rdamage);
		}
	}

	public double Racc {
		get {
			return weapon.property [fixedLevelToIndex ()].Racc;
		}
	}

	public double RfireRate {
		get {
			return weapon.property [fixedLevelToIndex ()].RfireRate;
		}
	}

	public double RreloadRate {
		get {
			return weapon.property [fixedLevelToIndex ()].RreloadRate;
		}
	}

	public double Rammo {
		get {
			return weapon.property [fixedLevelToIndex ()].Rammo;
		}
	}
	public int NextLevelRdamage
    {
        get
        {
			return (int)(weapon.property[nextLevel()].Rdamage);
        }
    }
	public int NextLevelDamage {
		get {
			return weapon.property[nextLevel()].damage;
		}
	}

	public double NextLevelRacc {
		get {
			return weapon.property[nextLevel()].Racc;
		}
	}

	public double NextLevelRfireRate {
		get {
			return weapon.property[nextLevel()].RfireRate;
		}
	}

	public double NextLevelRreloadRate {
		get {
			return weapon.property[nextLevel()].RreloadRate;
		}
	}

	public double NextLevelRammo {
		get {
			return weapon.property[nextLevel()].Rammo;
		}
	}

	/// <summary>
	/// The max getters replace a non-positive top-level value with 1, so callers always receive a
	/// positive number.
	/// </summary>
	public double maxRdamage { //use in statbar, map 0-1.0
		get {
			double ret = weapon.property [maxLevel].Rdamage;
			if (ret <= 0)
				return 1f;
			return ret;
		}
	}

	public double maxRacc { //use in statbar, map 0-1.0
		get {
			double ret = weapon.property [maxLevel].Racc;
			if (ret <= 0)
				return 1f;
			return ret;
		}
	}

	public double maxRfireRate { //use in statbar, map 0-1.0
		get {
			double ret = weapon.property [maxLevel].RfireRate;
			if (ret <= 0)
				return 1f;
			return ret;
		}
	}

	public double minfireRate
	{
        get
        {
			return weapon.property[0].fireRate;
        }
    }

	public double maxRreloadRate { //use in statbar, map 0-1.0
		get {
			double ret = weapon.property [maxLevel].RreloadRate;
			if (ret <= 0)
				return 1f;
			return ret;
		}
	}

	public double maxRammo { //use in statbar, map 0-1.0
		get {
			double ret = weapon.property [maxLevel].Rammo;
			if (ret <= 0)
				return 1f;
			return ret;
		}
	}

	/// <summary>
	/// An owned weapon below its top level costs the next entry's resource; for example, level 2 of
	/// 4 entries gives property[3].resource. Every other case, including an owned weapon at its top
	/// level, falls back to entry 0: resource when unlocked, unLockResource when locked.
	/// </summary>
	public Resource nextLevelResource {
		get {
			if (level >= 0 && level + 1 < this.weapon.property.Length && hasWeapon ()) {
				return weapon.property[level + 1].resource;
			} else {
				if (!isLocked) {
					return weapon.property[0].resource;
				} else {
					return weapon.property[0].unLockResource;
				}
			}

		}
	}


	/// <summary>
	/// Only unowned weapons can be locked, and only while the player's level is below entry 0's
	/// unlockLevel.
	/// </summary>
	public bool isLocked {
		get {
			if (!hasWeapon ()) {
				if (setting.playerConfiguration.GetLevel () < weapon.property [0].unlockLevel) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
	}

	public int unlockLevel{
		get{ 
			return weapon.property [0].unlockLevel;
		}
	}

	public bool isTopLevel {
		get {
			if (this.level < this.weapon.property.Length - 1) {
				return false;
			} else {
				return true;
			}
		}
	}

	public string feature {
		get {
			// A feature text of four characters or fewer is treated as absent and returned as
			// null.
			if (weapon.feature != null && weapon.feature.Length > 4) {
				return weapon.feature;
			} else {
				return null;
			}
		}
	}

	public bool isMelee {
		get {
			// A negative pricePerClip marks a melee weapon.
			if (this.weapon.pricePerClip < 0) {
				return true;
			} else {
				return false;
			}
		}
	}

	public int restAmmo {

		get { 
			// During trial levels the getter reports 999 and the setter ignores writes, so the
			// stored count is left unchanged.
			if (setting.GetIsTrialLevel ()) {
				return 999; //only for trial mission
			}
			UserPack.PackItem packItem = setting.GetPackItem (this.id);
			if (packItem != null) {
				return packItem.num;
			} else {
				return 0;
			}
		}
		set {
			if (!setting.GetIsTrialLevel ()) {
				UserPack.PackItem packItem = setting.GetPackItem (this.id);
				if (packItem != null) {
					packItem.num = value;
				}
			}
		}
	}

	public int buyAmmoCount {
		get {
			// electricSaw buys buyClipCount units; other weapons buy whole clips. For example, 2
			// clips of 30 ammo give 60.
			if (this.name != "electricSaw") {
				return weapon.buyClipCount * ammo;
			} else {
				return weapon.buyClipCount ;
			}
	
		}
	}
	
	/// <summary>
	/// An unowned weapon previews entry 0, a top-level weapon previews its own last entry, and any
	/// other weapon previews level + 1.
	/// </summary>
	private int nextLevel() {
		if (level < 0) {
			return 0;
		}
		if (level + 1 >= weapon.property.Length) {
			return weapon.property.Length - 1;
		} else {
			return level + 1;
		}
	}

	public bool hasWeapon() {
		return level >= 0?true:false;
	}

	//inscrease weapon level
	//return buy success or not
	public bool buy() {
		// A short balance returns false and changes nothing; otherwise the cost is subtracted.
		if (!GameSetting.GetInstance().playerConfiguration.resource.isEnough(this.nextLevelResource)) return false;
		GameSetting.GetInstance().playerConfiguration.resource -= this.nextLevelResource;
        // A first purchase sets level 0, which means owned. Later purchases add one level and
        // record the daily upgrade task.
        if (level >= 0) {

			GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.UPGRADE_WEAPON);    //Common Dailytasks
			setWeaponLevel(id, level + 1);
        }
        else {
			setWeaponLevel(id, 0);
        }
		// Reading the level back keeps the field equal to the stored value, even when
		// setWeaponLevel rejected the write.
		level = getWeaponLevel (weapon.id);
		GameSetting.GetInstance ().save ();
		return true;
	}

    //Free upgrade
    public void FreeBuy()
    {
        // FreeBuy follows the same path as buy without charging, and does nothing at the top
        // level.
        if (!isTopLevel)
        {
            if (level >= 0)
            {

                GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.UPGRADE_WEAPON);    //Common Dailytasks
                setWeaponLevel(id, level + 1);
            }
            else
            {
                setWeaponLevel(id, 0);
            }
            level = getWeaponLevel(weapon.id);
            GameSetting.GetInstance().save();


        }
    }


	public void UpgradeSu(string id,int level)
    {
		setWeaponLevel(id, level);
		this.level = getWeaponLevel(weapon.id);
		GameSetting.GetInstance().save();
	}

	private void setWeaponLevel(string id, int level) {
		//save level only 
		if (level >= 0 && level < this.weapon.property.Length ) {
			UserPack.PackItem packItem = setting.GetPackItem (id);
			if (packItem == null) {
				// ammo here is read at the clamped index, so an unowned weapon uses entry 0's clip
				// size.
				packItem = new UserPack.PackItem (this.weapon.id, 5 * ammo, 1); //init pack
				setting.addPackItem (packItem); //save pack to user
				
				//special for electric saw 
				if (this.name == "electricSaw") {
					setting.playerConfiguration.oil = buyAmmoCount;
				}
			}
			packItem.level = level;
			GameSetting.GetInstance().save ();
		} else {
			Debug.Log ("save level check failed");
		}
	}

	/// <summary>
	/// A null id or a missing pack item both give -1, meaning not owned.
	/// </summary>
	private int getWeaponLevel(string id) { 
		if (id != null) {
			UserPack.PackItem packItem = setting.GetPackItem (id);
			if (packItem == null) {
				return -1;
			}
			return packItem.level;
		} else {
			return -1;
		}
	}

	/// <summary>
	/// Clamping -1 to 0 lets unowned weapons show their base stats.
	/// </summary>
	private int fixedLevelToIndex() { 
		if (level > 0) {
			return level;
		} else {
			return 0;
		}
	}

	public void addAmmo() {
		// Ammo is added through the restAmmo setter, so it has no effect in trial levels or
		// without a pack item.
		this.restAmmo += this.weapon.buyClipCount * this.ammo;
	}

	public void addFiveAmmo() {
		this.restAmmo += this.weapon.buyClipCount * this.ammo * 5;
	}

	public Resource buyAmmoResource() {
		// The price is buyClipCount × pricePerClip, passed as the second Resource argument with 0
		// as the first.
		return new Resource (0, this.weapon.buyClipCount * this.weapon.pricePerClip);
	}
}
