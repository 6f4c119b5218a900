using UnityEngine;

/// <summary>
/// The player in a mission ("!!!FPS Player Main", parent of the camera): fires, reloads and swaps
/// its two weapons, pauses the game, and as the HUD's itemMessageReciever spends pack items on
/// its own state. The HUD shows the ammo, fuel and health it reports.
/// </summary>
public class PlayerPropsManager : MonoBehaviour, IPlayerState
{
	public SnipUIManager snipUIManager;
	public AudioSource headShootSource;
	public AudioSource musicSource;
	public bool continueLerpView;
	public bool lockUserBehaviour;

	public int hp = 100;
	public int maxHp = 100;
	// Armour; with maxProof 0 the HUD hides the armour bar.
	public int proof;
	public int maxProof;
	public bool isAiming;
	public bool isFiring;
	public bool isPaused;
	// Seconds left of the head-largen item.
	public float headLargenTime;
	// Real seconds left of the time freeze, which slows the game to freezeTimeScale.
	public float timeFreezeTime;
	public float freezeTimeScale = 0.3f;

	// The weapon in hand is always mainWeapon; a swap trades both weapons and their clips.
	UserWeapon mainWeapon;
	UserWeapon secondWeapon;
	public int clip;
	int secondClip;
	float nextShotTime;
	float lastRealtime;
	float pauseTimeScale = 1f;

	void Start()
	{
		mainWeapon = GameSetting.GetInstance().mainWeapon;
		secondWeapon = GameSetting.GetInstance().secondWeapon;
		clip = fill(mainWeapon, 0);
		if(secondWeapon != null)
		{
			secondClip = fill(secondWeapon, 0);
		}
		lastRealtime = Time.realtimeSinceStartup;
		updateMusicState();
		updateHp();
		showWeapon();
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		if(timeFreezeTime > 0 && !isPaused)
		{
			timeFreezeTime -= now - lastRealtime;
			if(timeFreezeTime <= 0)
			{
				Time.timeScale = 1f;
			}
		}
		lastRealtime = now;
		if(headLargenTime > 0)
		{
			headLargenTime -= Time.deltaTime;
		}
		if(isFiring && !isPaused && !snipUIManager.storyController.isOver && Time.time >= nextShotTime)
		{
			fire();
		}
	}

	PlayerConfiguration config
	{
		get { return GameSetting.GetInstance().playerConfiguration; }
	}

	bool hasGoldenClip
	{
		get { return config.goldenClip.itemId.Length > 0; }
	}

	static bool isSaw(UserWeapon w)
	{
		return w.name == "electricSaw";
	}

	// No rounds left in clip or pack (no fuel for the saw); melee and golden clips never run out.
	public bool showLuckAmmo
	{
		get
		{
			if(isSaw(mainWeapon))
			{
				return config.oil <= 0;
			}
			return !mainWeapon.isMelee && !hasGoldenClip && clip == 0 && mainWeapon.restAmmo == 0;
		}
	}

	public float healthRate
	{
		get { return (float)hp / maxHp; }
	}

	// Tops a clip up from the pack; a golden clip fills it without spending.
	int fill(UserWeapon w, int rounds)
	{
		if(w.isMelee || isSaw(w))
		{
			return rounds;
		}
		int need = w.ammo - rounds;
		if(!hasGoldenClip)
		{
			if(need > w.restAmmo)
			{
				need = w.restAmmo;
			}
			w.restAmmo -= need;
		}
		return rounds + need;
	}

	// One shot every fireRate seconds: a round from the clip, fuel for the saw, nothing for melee.
	void fire()
	{
		nextShotTime = Time.time + (float)mainWeapon.fireRate;
		if(isSaw(mainWeapon))
		{
			if(config.oil <= 0)
			{
				noAmmo();
				return;
			}
			config.oil -= (float)mainWeapon.fireRate;
			if(config.oil < 0)
			{
				config.oil = 0;
			}
		}else if(!mainWeapon.isMelee)
		{
			if(clip <= 0)
			{
				noAmmo();
				return;
			}
			clip --;
		}
		updateWeaponAmmo();
	}

	void noAmmo()
	{
		isFiring = false;
		snipUIManager.OnNoAmmo();
	}

	void updateHp()
	{
		snipUIManager.OnUpdateHp(healthRate, maxProof > 0 ? (float)proof / maxProof : -1f);
	}

	void showWeapon()
	{
		snipUIManager.OnChangeWeapon(mainWeapon.name);
		snipUIManager.OnChangeFireRate((float)mainWeapon.fireRate);
		updateWeaponAmmo();
	}

	public void updateWeaponAmmo()
	{
		if(isSaw(mainWeapon))
		{
			snipUIManager.OnUpdateOil((float)config.oil, hasGoldenClip);
		}else
		{
			snipUIManager.OnUpdateAmmo(clip, mainWeapon.restAmmo, mainWeapon.isMelee, hasGoldenClip);
		}
	}

	public int currentAmmo()
	{
		return clip + mainWeapon.restAmmo;
	}

	public void OnStartFire()
	{
		isFiring = true;
	}

	public void OnStopFire()
	{
		isFiring = false;
	}

	public void OnReload()
	{
		clip = fill(mainWeapon, clip);
		GameSetting.GetInstance().save();
		updateWeaponAmmo();
	}

	public void OnAim()
	{
		isAiming = !isAiming;
	}

	// Needs both weapons.
	public void OnSwipWeapon()
	{
		if(secondWeapon == null)
		{
			return;
		}
		UserWeapon w = mainWeapon;
		mainWeapon = secondWeapon;
		secondWeapon = w;
		int c = clip;
		clip = secondClip;
		secondClip = c;
		isFiring = false;
		showWeapon();
	}

	// The time scale in force is kept and comes back on OnContinue.
	public void OnPause()
	{
		if(!isPaused)
		{
			pauseTimeScale = Time.timeScale;
			Time.timeScale = 0f;
			isPaused = true;
			isFiring = false;
		}
	}

	public void OnContinue()
	{
		if(isPaused)
		{
			Time.timeScale = pauseTimeScale;
			isPaused = false;
		}
	}

	// Leaving the mission puts the rounds left in both clips back in the pack, then saves.
	public void OnGameExit()
	{
		isFiring = false;
		if(!hasGoldenClip)
		{
			mainWeapon.restAmmo += clip;
			if(secondWeapon != null)
			{
				secondWeapon.restAmmo += secondClip;
			}
			clip = secondClip = 0;
		}
		GameSetting.GetInstance().save();
	}

	public void OnUpdateSensitivity()
	{
		foreach(SmoothMouseLook look in GetComponentsInChildren<SmoothMouseLook>())
		{
			look.OnUpdateSensitivity();
		}
	}

	public void updateMusicState()
	{
		if(!config.isMusicOn)
		{
			musicSource.Stop();
		}else if(!musicSource.isPlaying)
		{
			musicSource.Play();
		}
	}

	// Spends one of the item from the pack and saves; false when none is left.
	bool spend(WeaponConfiguration.ShopItem item)
	{
		UserPack.PackItem packItem = GameSetting.GetInstance().GetPackItem(item.id);
		if(packItem == null || packItem.num <= 0)
		{
			return false;
		}
		packItem.num --;
		GameSetting.GetInstance().save();
		return true;
	}

	WeaponConfiguration items
	{
		get { return GameSetting.GetInstance().weaponConfiguration; }
	}

	public void useHeadLargen()
	{
		if(spend(items.headLargen))
		{
			headLargenTime = (float)items.headLargen.duration;
		}
	}

	public void healthRecover()
	{
		if(spend(items.healthRecover))
		{
			hp += items.healthRecover.health;
			if(hp > maxHp)
			{
				hp = maxHp;
			}
			updateHp();
		}
	}

	public void timeFreeze()
	{
		if(spend(items.timeFreeze))
		{
			timeFreezeTime = (float)items.timeFreeze.duration;
			if(isPaused)
			{
				pauseTimeScale = freezeTimeScale;
			}else
			{
				Time.timeScale = freezeTimeScale;
			}
		}
	}

	// Thrown items act on zombies, which this build does not hold; the player spends them.
	public void throwZombieAttracTarget()
	{
		spend(items.zombieAttractTarget);
	}

	public void throwNormalGrenade()
	{
		spend(items.normalGrenade);
	}

	public void throwHighGrenade()
	{
		spend(items.highGrenade);
	}

	public void throwBurnGrenade()
	{
		spend(items.burnGrenade);
	}
}
