/*
 * These tests drive the map's slot machine, the weapon screen's buy, upgrade and unlock dialogs,
 * and its animated parts. Open starts a new game, moves through the weapon list with OnNext and
 * opens the chosen weapon's dialog. Asserts read labels, the player's resources and weapon levels
 * from GameSetting. The tutorial state passed to Open decides whether Escape closes a dialog.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// J28-J33: the slot machine, the weapon screen and its dialogs, the small display parts.
public class WeaponTests
{
	/// <summary>
	/// This is the clone name of the open dialog, used as the prefix of its button paths.
	/// </summary>
	const string Dialog = "weaponBuyConfirmObject(Clone)";

	// The weapon screen from the map, the weapon n steps on chosen and its dialog opened.
	static WeaponBuyConfirmLogic Open(int n, int tutorial = 49)
	{
		Play.Fresh();
		Play.Player.tutorialsState = tutorial;
		Play.Clean("load GamePanel", "click OnWeaponManager");
		for (int i = 0; i < n; i++)
			Play.Clean("click OnNext");
		Play.Clean("click WeaponManagerLogic/buyButton");
		return Play.Find<WeaponBuyConfirmLogic>();
	}

	static UserWeapon Weapon(string id)
	{
		return GameSetting.GetInstance().weaponWithId(id);
	}

	[Fact]
	public void SlotReelsSpinSnapAndGoBack() // J28
	{
		Play.Fresh();
		Play.Clean("load GamePanel", "click OnSlot");
		Transform left = Play.Obj("leftGrid").transform;
		Assert.Equal(8, left.childCount);
		Assert.Equal(12, Play.Obj("midGrid").transform.childCount);
		// Filled again over the cells already there: the new cells start at the top.
		Play.Clean("send SlotController Start");
		Assert.Equal(0f, left.GetChild(0).localPosition.y);
		Play.Clean("click OnSpinLeft", "wait 2");
		// Two seconds into the spin the left reel is still moving. After 2.6 s more it has stopped
		// on a 100-unit cell boundary.
		Assert.InRange(left.position.y, 1f, 500f);
		Play.Clean("wait 2.6");
		Assert.Equal(0f, left.position.y % 100f, 1);
		Play.Clean("click OnBack");
		Assert.Equal("GamePanel", EngineHost.LoadedScene);
	}

	[Fact]
	public void DialogBuysAndEquips() // J29
	{
		WeaponBuyConfirmLogic d = Open(1);
		Assert.Equal("Are you sure to buy?", d.description.text);
		Assert.Equal("1500", d.priceLabel.text);
		Assert.Equal(79.5f, d.accProgress.rateSprite.transform.localScale.x, 2);
		Play.Clean("click " + Dialog + "/buyButton");
		// Buying the mp5 takes cash from 3000 to 1500 and equips it as the main weapon.
		Assert.Equal(1500, Play.Player.resource.cash);
		Assert.Equal("MP5", GameSetting.GetInstance().mainWeapon.showName);
		Assert.Null(Play.Obj(Dialog));
	}

	[Fact]
	public void DialogUpgradesOrShowsTheShortage() // J29
	{
		WeaponBuyConfirmLogic d = Open(0);
		Assert.Equal("Are you sure to upgrade?", d.description.text);
		Assert.Equal("star", d.star.stars[0].spriteName);
		Assert.False(d.star.stars[2].gameObject.activeSelf);
		Play.Clean("click " + Dialog + "/buyButton");
		Assert.Equal(1, Weapon("100001").level);
		// The glock upgrade costs 500, so the cash label reads 2500.
		Assert.Equal("2500", Play.Obj("cashLabel").GetComponent<UILabel>().text);
		Play.Player.resource.cash = 1199;
		// At 1199 cash the next upgrade is refused. The shortage panel replaces the dialog, and
		// the level stays at 1.
		Play.Clean("click WeaponManagerLogic/buyButton", "click " + Dialog + "/buyButton");
		Assert.Equal(1, Weapon("100001").level);
		Assert.NotNull(Play.Obj("luckOfMoneyObject(Clone)"));
		Assert.Null(Play.Obj(Dialog));
	}

	[Fact]
	public void DialogVideoUnlockUpgradeCooldownAndEscape() // J29
	{
		WeaponBuyConfirmLogic d = Open(3, 20);
		// The second tap falls in the cooldown, which greys the video button itself.
		Play.Clean("click videoBuyButton", "click videoBuyButton");
		Assert.Equal("1/3", d.videoTimes.text);
		Assert.False(d.videoBuyButton.GetComponent<BoxCollider>().enabled);
		Assert.Equal("20", d.CashCountdownLabel.text);
		// At tutorial state 20, Escape leaves the dialog open. After the 20 s wait the button
		// works again.
		Play.Clean("key Escape", "wait 20");
		Assert.True(d.videoBuyButton.GetComponent<BoxCollider>().enabled);
		Play.Clean("click videoBuyButton", "wait 20", "click videoBuyButton");
		Assert.Equal("sniper", GameSetting.GetInstance().mainWeapon.name);
		Assert.Null(Play.Obj(Dialog));
		Play.Player.tutorialsState = 49;
		// Once the tutorial state is 49, Escape closes the dialog.
		Play.Clean("click WeaponManagerLogic/buyButton", "key Escape");
		Assert.Null(Play.Obj(Dialog));
		Play.Clean("click WeaponManagerLogic/buyButton", "send " + Dialog + " OnUpgrade");
		// OnUpgrade on the now-owned sniper raises 100004 to level 1 and closes the dialog.
		Assert.Equal(1, Weapon("100004").level);
		Assert.Null(Play.Obj(Dialog));
	}

	[Fact]
	public void SlotUnlockDialogUnlocksForCash() // J31
	{
		Play.Fresh();
		Play.Clean("load weapon");
		Assert.Equal("2000", Play.Obj("UnlockItemConfirm/priceLabel").GetComponent<UILabel>().text);
		Play.Clean("click UnlockItemConfirm/OnConfirm");
		// The 2000 unlock price leaves 1000 of the starting 3000 and unlocks the right slot.
		Assert.Equal(1000, Play.Player.resource.cash);
		Assert.Equal(1, Play.Player.rightWeapon.unlockState);
		Assert.Null(Play.Obj("UnlockItemConfirm"));
	}

	[Fact]
	public void SlotUnlockDialogRules() // J31: shortage, video rule and free unlock, Escape after the tutorial
	{
		Play.Fresh();
		Play.Player.resource.cash = 100;
		// Escape leaves the dialog open in the fresh save's tutorial state, and 100 cash brings up
		// the shortage panel instead of an unlock.
		Play.Clean("load weapon", "key Escape", "click UnlockItemConfirm/OnConfirm");
		Assert.NotNull(Play.Obj("luckOfMoneyObject(Clone)"));
		Assert.Equal(0, Play.Player.rightWeapon.unlockState);
		Play.Clean("load weapon");
		Play.Find<UnlockItemConfirm>().slot.resource = new Resource(27, 0);
		Play.Clean("send UnlockItemConfirm updateData");
		// A slot price of 27 hides the video button and 26 shows it. updateData must run after
		// each change.
		Assert.Null(Play.Obj("videoButton"));
		Play.Find<UnlockItemConfirm>().slot.resource = new Resource(26, 0);
		Play.Clean("send UnlockItemConfirm updateData", "click videoButton");
		Assert.Equal(1, Play.Player.rightWeapon.unlockState);
		// The free video unlock also sets the switch-button helper flag for the mission HUD.
		Assert.True(Play.Player.shouldShowSwitchBtnHelper);
		Play.Player.tutorialsState = 49;
		Play.Clean("load weapon", "key Escape");
		Assert.Null(Play.Obj("UnlockItemConfirm"));
	}

	[Fact]
	public void WeaponScreenMotion() // J32
	{
		Play.Fresh();
		// After 4 s the weapon model has turned. By 9.6 s it is firing, with the Fire animation
		// and a sound.
		Play.Clean("load weapon", "wait 4");
		Transform item = Play.Obj("WeaponBolt/rotationItem").transform;
		Assert.NotEqual(0f, item.localRotation.eulerAngles.y);
		Play.Clean("wait 5.6");
		Assert.True(Play.Find<WeaponBoltRotationAndFire>().isFiring);
		Assert.True(item.GetComponent<Animation>().IsPlaying("Fire"));
		Assert.NotNull(Play.Obj("One shot audio"));
		UILabel label = Play.Obj("damageLabel").GetComponent<UILabel>();
		label.GetComponent<WeaponDamageAnimation>().aimTo(1234, 1f);
		Play.Clean("wait 0.3");
		// Counting to 1234 over 1 s, the label still reads 0 and is only partly faded in at 0.3 s.
		// It reaches 1234 by 0.7 s.
		Assert.Equal("0", label.text);
		Assert.InRange(label.alpha, 0.3f, 0.5f);
		Play.Clean("wait 0.4");
		Assert.Equal("1234", label.text);
		Assert.Equal(7f, Play.Obj("buffUp").transform.localPosition.x);
		Play.Find<WeaponFlyingAmmoController>().startAnim(20, 0.9f);
		Transform fly = Play.Obj("flyingAmmo").transform;
		Assert.Equal("+20", fly.GetComponent<WeaponFlyingAmmoController>().label.text);
		Play.Clean("wait 0.9");
		// Over 0.9 s the label rises 20 units and fades out. The object is gone 0.2 s later.
		Assert.Equal(20f, fly.localPosition.y, 1);
		Assert.Equal(0f, fly.GetComponent<WeaponFlyingAmmoController>().label.alpha, 1);
		Play.Clean("wait 0.2");
		Assert.Null(Play.Obj("flyingAmmo"));
	}

	[Fact]
	public void SmallParts() // J33: spinner button, fly mode, image effect
	{
		Play.Fresh();
		Play.Clean("load GamePanel", "send vungleGoldFlyObject setFlyMode");
		// Fly mode removes the background and keeps the gold sprite.
		Assert.Null(Play.Obj("vungleGoldFlyObject/bg"));
		Assert.NotNull(Play.Obj("vungleGoldFlyObject/gold"));
		Play.Clean("click spinnerBtn", "wait 1.3");
		SpinnerBtnRotation spin = Play.Find<SpinnerBtnRotation>();
		Assert.False(spin.isUp);
		Play.Clean("wait 2.5");
		// The spinner stops turning after its spin and holds its angle for 1.5 s. It then turns
		// with negative speed.
		Assert.True(spin.isStatic);
		float z = spin.transform.localRotation.eulerAngles.z;
		Play.Clean("wait 1.5");
		Assert.Equal(z, spin.transform.localRotation.eulerAngles.z);
		Play.Clean("wait 0.6");
		Assert.True(spin.speed < 0);
		Play.Clean("load weapon");
		WeaponAssist assist = Play.Find<WeaponAssist>();
		assist.effectMaterial = new Material();
		// The engine is not rendering here, so the private OnRenderImage is called by reflection.
		// The check is that the effect material was the one used.
		typeof(WeaponAssist).GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(assist, new object[] { new RenderTexture(), new RenderTexture() });
		Assert.Same(assist.effectMaterial, ImageEffects.lastMaterial);
	}
}
