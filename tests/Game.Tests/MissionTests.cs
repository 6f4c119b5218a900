/*
 * These tests drive mission play through the Play helper and check the result on the HUD, the
 * player's save data, time scale and scene state. Go starts a new game on an empty save and marks
 * the player past the tutorial. It then applies an optional setup to the player, picks a mission
 * by index and loads it, returning the HUD manager. Each test then feeds host command lines
 * (click, key, wait, send, drag, slide) through Play.Clean, which also fails the test on any error
 * output. Static state such as the trial flag, the platform and the sound volume is shared across
 * steps, so tests that change it set it back.
 */
using System;
using UnityEngine;
using Xunit;

// J20-J27: the mission HUD, the player, the camera look and the view point event.
public class MissionTests
{
	// A mission of the given index after the tutorial (the player set up first), one frame run.
	static SnipUIManager Go(Action<PlayerConfiguration> set = null, int mission = 0)
	{
		// Fresh replaces the GameSetting instance, so every Play.Player read below reaches the new
		// save, not one from an earlier test.
		Play.Fresh();
		GameSetting.isTrialLevel = false;
		// 49 counts as past the tutorial here; tests pass a setup that sets 20 to see the
		// early-tutorial HUD instead.
		Play.Player.tutorialsState = 49;
		if (set != null)
			set(Play.Player);
		// The mission index selects from the static mission list; index 4 is the mission whose
		// heal slot takes no clicks in HealSlotTakesNoClicksAtFullHealthOrInProtectStories.
		LevelController.nextMission = GameSetting.GetInstance().staticMissionContent.missions[mission];
		Play.Clean("load mission");
		return Play.Find<SnipUIManager>();
	}

	static int Num(string id)
	{
		return GameSetting.GetInstance().getPackItemNum(id);
	}

	static void BothWeapons(PlayerConfiguration p)
	{
		// The second weapon goes into the right slot, and the UpgradeSu call to level 0 makes it
		// count as bought, so the HUD shows a switch button.
		p.rightWeapon = new PlayerConfiguration.EquipSlot("100002", 1, new Resource());
		GameSetting.GetInstance().weaponWithId("100002").UpgradeSu("100002", 0);
	}

	[Fact]
	public void HudSetUpFromTheDebugMissionButton() // J20
	{
		Play.Fresh();
		Play.Player.tutorialsState = 49;
		// This is the map's debug mission path rather than Go, so the HUD labels are checked in
		// the printed output.
		string o = Play.Clean("load GamePanel", "click OnDebug", "click mapButton(Clone)");
		Assert.Contains("grenadeNumLabel: \"3\" rgba(0.62,0.9,0.35,1)", o);
		Assert.Contains("itemSlots0/label: \"3\"", o);
		// With one item and one weapon equipped, the second item slot and the switch button are
		// not created at all.
		Assert.Null(Play.Obj("itemSlots1"));
		Assert.Null(Play.Obj("switchBtn"));
		Assert.NotNull(Play.Obj("grenadeBtnObject"));
		Assert.NotNull(Play.Obj("PauseSprite"));
	}

	[Fact]
	public void HudSetUpRules() // J20: early tutorial, both weapons, helper side, grenade type, attract tutorial
	{
		// In the early tutorial state the grenade button and the pause sprite are removed.
		Go(p => p.tutorialsState = 20);
		Assert.Null(Play.Obj("grenadeBtnObject"));
		Assert.Null(Play.Obj("PauseSprite"));
		// Left-hand aim puts the switch helper on the right side. Grenade item 1300001 rewires the
		// button to throwHighGrenade and turns its count red.
		SnipUIManager ui = Go(p => { BothWeapons(p); p.shouldShowSwitchBtnHelper = p.isLeftHandAim = true; p.grenade.itemId = "1300001"; });
		Assert.NotNull(Play.Obj("switchBtn"));
		Assert.NotNull(Play.Obj("switchWeaponHelperRight"));
		Assert.Null(Play.Obj("switchWeaponHelperLeft"));
		Assert.Equal("throwHighGrenade", ui.grenadeBtnObject.GetComponent<UIButtonMessage>().functionName);
		Assert.Equal(new Color(1, 0, 0, 1), ui.grenadeNumLabel.color);
		ui.showZombieAttractToturial = true;
		// updateData must be called after setting the flag; only then does slot 0 show the attract
		// target.
		ui.updateData();
		Assert.Same(GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget, ui.itemSlots[0].item);
		Assert.True(ui.zombieAttractHelper.activeSelf);
		Play.Clean("key K");
		Assert.False(ui.zombieAttractHelper.activeSelf);
		// Pack count for 1100001 is 0 after the attract step.
		Assert.Equal(0, Num("1100001"));
	}

	[Fact]
	public void ItemsAndGrenadesAreSpentFromThePack() // J21
	{
		SnipUIManager ui = Go(p => p.itemSlots[1] = new PlayerConfiguration.EquipSlot("1000001", 1, new Resource()));
		// Two throws, the click and key M, take the grenade count from 3 to 1. The single 1000001
		// item drops to 0.
		Play.Clean("click grenadeBtnObject", "key M", "click itemSlots1", "key L", "send ItemCell updateData");
		Assert.Equal("1", ui.grenadeNumLabel.text);
		Assert.Equal(0, Num("1000001"));
		Assert.Equal("0", ui.itemSlots[1].label.text);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal("3*", Play.Obj("ItemCell/numLabel").GetComponent<UILabel>().text);
		// The 0.3 slow-down started above has ended before 5.1 s, which brings time scale back to
		// 1.
		Play.Clean("wait 5.1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OutOfStockOpensThePromptThatBuysOrShowsTheShortage() // J21
	{
		SnipUIManager ui = Go(p => p.itemSlots[1] = new PlayerConfiguration.EquipSlot("1000001", 1, new Resource()));
		// Key B spends the slot's one item, so the click that follows hits an empty slot and opens
		// the buy prompt. The prompt pauses the game.
		Play.Clean("key B", "click itemSlots1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("BIG HEAD", Play.Obj("NoItemInGameUI(Clone)/nameLabel").GetComponent<UILabel>().text);
		Play.Clean("click NoItemInGameUI(Clone)/OnBuy");
		Assert.Equal(17, Play.Player.resource.gold);
		Assert.Equal("1", ui.itemSlots[1].label.text);
		Assert.Null(Play.Obj("NoItemInGameUI(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		// With no gold the same buy path shows the shortage object instead, and closing the prompt
		// still unpauses.
		Play.Player.resource.gold = 0;
		Play.Clean("key B", "click itemSlots1", "click NoItemInGameUI(Clone)/OnBuy");
		Assert.NotNull(Play.Obj("shortageObject"));
		Play.Clean("click NoItemInGameUI(Clone)/OnClose");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HealSlotTakesNoClicksAtFullHealthOrInProtectStories() // J21
	{
		Go();
		// At full health the click spends nothing, so the heal count stays 3.
		Play.Clean("click itemSlots0");
		Assert.Equal(3, Num("800001"));
		Play.Find<PlayerPropsManager>().hp = 50;
		// The wait lets the lowered hp register before the click. One heal is then spent and hp
		// goes back to 100.
		Play.Clean("wait 0.1", "click itemSlots0");
		Assert.Equal(2, Num("800001"));
		Assert.Equal(100, Play.Find<PlayerPropsManager>().hp);
		// In mission 4 there is no kill counter. The heal slot is greyed to 0.5 and a click spends
		// nothing even at hp 50.
		SnipUIManager ui = Go(null, 4);
		Assert.Null(Play.Obj("killNumObject"));
		Play.Find<PlayerPropsManager>().hp = 50;
		Play.Clean("wait 0.1", "click itemSlots0");
		Assert.Equal(3, Num("800001"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), ui.itemSlots[0].sprite.color);
	}

	[Fact]
	public void PauseMenuOpensOnceAndAppliesItsSettings() // J22, J33 (SnipUISwitcher)
	{
		Go();
		// A second P while paused must not stack another pause menu.
		Play.Clean("key P", "key P");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<SnipUIPauseManager>());
		Assert.Equal(0f, Time.timeScale);
		// The 0.3 s wait lets the switcher animations finish before their block position and
		// background alpha are read.
		Play.Clean("slide sensitivitySlider 1", "click musicSwitcher", "click soundSwitcher", "click leftAimSwitcher", "wait 0.3");
		Assert.Equal(-15.47f, Play.Obj("musicSwitcher/block").transform.localPosition.x, 2);
		Assert.Equal(0f, Play.Obj("musicSwitcher/switcherBg").GetComponent<UISwitcherBg>().onBg.alpha);
		Assert.Equal(1f, Play.Find<SmoothMouseLook>().userSensitivity);
		Assert.False(Play.Player.isMusicOn || Play.Player.isSoundOn);
		Assert.False(Play.Find<PlayerPropsManager>().musicSource.isPlaying);
		Assert.Equal(0f, NGUITools.soundVolume);
		// The static volume is put back by hand here because the rest of this test still runs on
		// it.
		NGUITools.soundVolume = 1f;
		// The left-aim switch moves the right-hand UI to x = -400.
		Assert.Equal(-400f, Play.Obj("rightUI").transform.localPosition.x);
		Play.Clean("click PauseUI_C/OnClose");
		Assert.Null(Play.Obj("PauseUI_C"));
		Assert.Equal(1f, Time.timeScale);
		// Escape reopens the pause menu, and its exit loads the map scene.
		Play.Clean("key Escape", "click PauseUI_C/OnExit", "wait 0.1");
		Assert.Equal("GamePanel", EngineHost.LoadedScene);
	}

	[Fact]
	public void PauseRulesForTutorialAndTrial() // J22
	{
		Go(p => p.tutorialsState = 20);
		// During the tutorial Escape opens no pause menu. Key P does, but its exit leaves the
		// mission scene loaded and the menu open.
		Play.Clean("key Escape");
		Assert.Null(Play.Obj("PauseUI_C"));
		Play.Clean("key P", "click PauseUI_C/OnExit", "wait 0.1");
		Assert.Equal("mission", EngineHost.LoadedScene);
		Assert.NotNull(Play.Obj("PauseUI_C"));
		Go();
		// The trial flag is set only around key P, so the menu is refused, and then cleared before
		// the checks.
		GameSetting.isTrialLevel = true;
		Play.Clean("key P");
		GameSetting.isTrialLevel = false;
		Assert.Null(Play.Obj("PauseUI_C"));
	}

	[Fact]
	public void ControlsReachThePlayer() // J23
	{
		SnipUIManager ui = Go(p => { BothWeapons(p); p.shouldShowSwitchBtnHelper = true; });
		ui.showAimHelper = true;
		ui.updateData();
		// One second of fire leaves 9 in the clip. The reload then refills it to 12.
		Play.Clean("click OnStartFire", "wait 1", "click OnStopFire");
		Assert.Equal("9/", ui.ammoLabel.text);
		Play.Clean("click OnReload", "click OnAim");
		Assert.Equal("12/", ui.ammoLabel.text);
		Assert.True(Play.Find<PlayerPropsManager>().isAiming);
		Assert.Null(Play.Obj("aimWeaponHelperRight"));
		Play.Clean("click switchBtn");
		Assert.Equal("mp5", ui.weapinSprite.spriteName);
		Assert.Null(Play.Obj("switchWeaponHelperLeft"));
		// After the mission is over, a second of fire leaves the mp5's label at 30.
		Play.Clean("send StoryController missionOver true", "click OnStartFire", "wait 1");
		Assert.Equal("30/", ui.ammoLabel.text);
	}

	[Fact]
	public void StatusNumbers() // J24
	{
		SnipUIManager ui = Go();
		// The label shows kills still needed over the target: 20 - 7 gives 13/20. At 15 kills (5
		// left) the font turns red.
		ui.OnUpdateKillNum(7, 20);
		Assert.Equal("13/20", ui.killNumLabel.text);
		Assert.Null(Play.Obj("missionTimeObject"));
		ui.OnUpdateKillNum(15, 20);
		Assert.Same(ui.redNumFont, ui.killNumLabel.font);
		// 75.9 s shows as 1:15, with the fraction dropped. 10.5 s shows as 0:10 in the red font.
		Play.Clean("send SnipUIManager OnUpdateTime 75.9");
		Assert.Equal("1:15", ui.missionTimeLabel.text);
		Play.Clean("send SnipUIManager OnUpdateTime 10.5");
		Assert.Equal("0:10", ui.missionTimeLabel.text);
		Assert.Same(ui.redNumFont, ui.missionTimeLabel.font);
		// A reserve of 2000 is shown as 999. The golden-clip flag empties the reserve label and
		// shows its sign. The other flag replaces both labels with "=".
		ui.OnUpdateAmmo(5, 2000, false, false);
		Assert.Equal("5/999", ui.ammoLabel.text + ui.ammo2Label.text);
		ui.OnUpdateAmmo(5, 20, false, true);
		Assert.Equal("5/", ui.ammoLabel.text + ui.ammo2Label.text);
		Assert.True(ui.hasGoldenClipSign.gameObject.activeSelf);
		ui.OnUpdateAmmo(5, 20, true, false);
		Assert.Equal("=", ui.ammoLabel.text + ui.ammo2Label.text);
		ui.OnUpdateOil(3.47f, false);
		Assert.Equal("3.47", ui.ammoLabel.text + ui.ammo2Label.text);
		Assert.Equal("oilFrame", ui.ammoBg.spriteName);
	}

	[Fact]
	public void HurtAndHitSigns() // J24
	{
		SnipUIManager ui = Go();
		// Every sign is fired in one frame so that they can all be checked before any of them
		// fades.
		Play.Clean("send SnipUIManager GotHurt 90", "send SnipUIManager ShowHeadShot 5", "send SnipUIManager OnUpdateKillStreak 3",
			"send SnipUIManager ShowBit", "send SnipUIManager ShowClaw true", "send SnipUIManager showWarningWord", "send SnipUIManager PlayButton1Sound", "send SnipUIManager OnHurt 30");
		Assert.InRange(ui.hurtFadeController.hurtSprite.alpha, 0.6f, 0.7f);
		Assert.Equal(270f, ui.hurtDirectorController.director.transform.localRotation.eulerAngles.z, 1);
		Assert.Equal("+5", ui.headShotUIController.goldLabel.text);
		Assert.True(Play.Find<PlayerPropsManager>().headShootSource.isPlaying);
		Assert.Equal("x3", ui.killStreakUIController.numLabel.text);
		Assert.True(ui.dogBitController.bitSprite.alpha > 0.8f && ui.clawController.leftClaw.alpha > 0.8f);
		Assert.Equal(0f, ui.clawController.rightClaw.alpha);
		Assert.NotNull(Play.Obj("warningObjectParent/warningObject(Clone)"));
		Assert.NotNull(Play.Obj("One shot audio"));
		// After 1.6 s the headshot and streak signs are hidden and the bite sprite has faded to 0.
		Play.Clean("wait 1.6");
		Assert.False(ui.headShotUIController.headShotObject.activeSelf || ui.killStreakUIController.streakObject.activeSelf);
		Assert.Equal(0f, ui.dogBitController.bitSprite.alpha);
	}

	[Fact]
	public void ResultSignsAndBanners() // J24
	{
		SnipUIManager ui = Go();
		ui.showMissionWords(new[] { "KILL", "ALL" });
		Assert.Equal("KILL", ui.missionNotificationController.wordLabel.text);
		// Each word stays about 2 s before the next one replaces it.
		Play.Clean("wait 2.1");
		Assert.Equal("ALL", ui.missionNotificationController.wordLabel.text);
		// Mission over hides the notification, shows the success sign and hides the pause sprite.
		// A later OnHurt 0 leaves the hurt overlay clear.
		Play.Clean("wait 2", "send StoryController missionOver true", "wait 0.6", "send SnipUIManager OnHurt 0");
		Assert.False(ui.missionNotificationController.notificationObject.activeSelf);
		Assert.NotNull(Play.Obj("successSignObject"));
		Assert.Equal(0f, Play.Obj("PauseSprite").GetComponent<UISprite>().alpha);
		Assert.Equal(0f, ui.hurtFadeController.hurtSprite.alpha);
	}

	[Fact]
	public void NewZombiePanelPausesUntilClosed() // J24
	{
		SnipUIManager ui = Go();
		StoryController story = Play.Find<StoryController>();
		// The panel appears after about 0.6 s and halts both time and the story. The first close
		// moves on to the second zombie, and the second close resumes play.
		story.showNewZombies(new[] { "dog", "fat" });
		Play.Clean("wait 0.6");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(story.isHalted);
		Assert.Equal(0.8f, ui.newZombieTypeController.zombieSprite.alpha, 2);
		Play.Clean("click newZombieTypeController/OnClose");
		Assert.Equal("fat", ui.newZombieTypeController.zombieLabel.text);
		Play.Clean("click newZombieTypeController/OnClose", "wait 0.6");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(story.isHalted);
		Assert.Null(Play.Obj("newZombieTypeController"));
	}

	[Fact]
	public void OutOfAmmoNoticeTwiceAtMostShakeAndFlash() // J24
	{
		// An empty first pack entry makes the fire button show the out-of-ammo notice and count
		// one showing in the save.
		SnipUIManager ui = Go(p => p.pack.pack[0].num = 0);
		Play.Clean("wait 0.3", "click OnStartFire");
		Assert.NotNull(Play.Obj("luckOfAmmoNotify"));
		Assert.Equal(1, Play.Player.luckOfAmmoNotifyShowedTimes);
		Assert.True(ui.ammoLabel.color.g < 1f);
		Assert.NotNull(ui.ammoObject.GetComponent<TweenAlphaGroup>());
		Assert.False(Play.Find<PlayerPropsManager>().isFiring);
		// Key A closes the notice and removes the flashing tween from the ammo display.
		Play.Clean("key A", "wait 0.6");
		Assert.Null(Play.Obj("luckOfAmmoNotify"));
		Assert.Null(ui.ammoObject.GetComponent<TweenAlphaGroup>());
		// With the count already at 2, the notice is not shown again.
		Go(p => { p.pack.pack[0].num = 0; p.luckOfAmmoNotifyShowedTimes = 2; });
		Assert.Null(Play.Obj("luckOfAmmoNotify"));
	}

	[Fact]
	public void BuyAmmoChargesCashAndAddsAmmo() // J25
	{
		SnipUIManager ui = Go();
		Play.Clean("click OnBuyAmmo");
		// The glock's ammo costs 15 cash, so 3000 becomes 2985. The flying label shows the same
		// -15.
		Assert.Equal(2985, Play.Player.resource.cash);
		Assert.Equal("84", ui.ammo2Label.text);
		Assert.Equal("-15", Play.Obj("flyGoldOriginal(Clone)/numLabel").GetComponent<UILabel>().text);
		Assert.NotNull(Play.Obj("One shot audio"));
		Play.Clean("wait 0.6");
		Assert.Null(Play.Obj("flyGoldOriginal(Clone)"));
	}

	[Fact]
	public void BuyAmmoRefusals() // J25: golden clip, 999 rounds, short cash, melee, trial level
	{
		// Each setup should make the buy-ammo key spend nothing and show no flying gold.
		foreach (Action<PlayerConfiguration> set in new Action<PlayerConfiguration>[] {
			p => p.goldenClip.itemId = "1500001", p => p.pack.pack[0].num = 999, p => p.resource.cash = 14,
			p => { p.leftWeapon.itemId = "100011"; GameSetting.GetInstance().weaponWithId("100011").UpgradeSu("100011", 0); },
			p => GameSetting.isTrialLevel = true })
		{
			Go(set);
			int cash = Play.Player.resource.cash;
			Play.Clean("key A");
			// Go clears the trial flag before the setup runs, so the last setup's flag lasts
			// through key A and is cleared only here.
			GameSetting.isTrialLevel = false;
			Assert.Equal(cash, Play.Player.resource.cash);
			Assert.Null(Play.Obj("flyGoldOriginal(Clone)"));
		}
	}

	static float Yaw()
	{
		float y = Play.Find<SmoothMouseLook>().transform.rotation.eulerAngles.y;
		// Angles above 180 are mapped to negative values so that small turns either way compare
		// near 0; for example, 350 reads as -10.
		return y > 180 ? y - 360 : y;
	}

	[Fact]
	public void DragTurnsTheViewAndSpreadsTheCrosshair() // J26
	{
		Go();
		CrossHairManager cross = Play.Find<CrossHairManager>();
		// While the drag is under way the crosshair spreads out. After 0.5 s the view settles at a
		// yaw of 38 and the spread returns to 1.
		Play.Clean("drag 200 0");
		Assert.True(cross.spread > 1f);
		Play.Clean("wait 0.5");
		Assert.Equal(38f, Yaw(), 0);
		Assert.Equal(1f, cross.spread, 2);
	}

	[Fact]
	public void LookRules() // J26: limits, saved sensitivity, touch off the editor, tutorial freeze
	{
		Go();
		Play.Clean("drag 1000 0", "wait 0.5");
		// A large drag is held at the 60-degree limit.
		Assert.Equal(60f, Yaw(), 0);
		Go(p => p.sensitivity = 1);
		Play.Clean("drag 20 0", "wait 0.5");
		// Saved sensitivity 1 turns a 20-unit drag into 8 degrees.
		Assert.Equal(8f, Yaw(), 0);
		Go();
		// Fresh resets the platform to the editor on the next Go. Until then, the same 200-unit
		// drag turns only 28.5 degrees instead of 38.
		Application.platform = RuntimePlatform.Android;
		Play.Clean("drag 200 0", "wait 0.5");
		Assert.Equal(28.5f, Yaw(), 0);
		Go();
		// The tutorial message freezes the look, so the drag leaves the yaw at 0.
		Play.Clean("send \"Main Camera\" setIsTutorialsTrue", "drag 200 0", "wait 0.5");
		Assert.Equal(0f, Yaw(), 1);
	}

	[Fact]
	public void ViewPointEventMovesTheTargetWithInputLocked() // J27
	{
		Go();
		PlayerPropsManager pp = Play.Find<PlayerPropsManager>();
		Transform target = Play.Obj("LookAtTarget").transform;
		// About 2 s in, the view point event locks input and has moved the target to z = 10. Over
		// the next 3 s it moves on to (10, 0, 20).
		Play.Clean("wait 2.05");
		Assert.True(pp.lockUserBehaviour && pp.continueLerpView);
		Assert.Equal(10f, target.position.z, 0);
		Play.Clean("wait 1.55");
		Assert.InRange(target.position.x, 3f, 7f);
		Play.Clean("wait 1.5");
		Assert.Equal(new Vector3(10, 0, 20), target.position);
		Assert.True(Play.Find<ViewPointController>().isDone);
		// Input is unlocked once the controller is done, and the automatic turn ends a second
		// later at a yaw of 26.6.
		Assert.False(pp.lockUserBehaviour);
		Play.Clean("wait 1");
		Assert.False(pp.continueLerpView);
		Assert.Equal(26.6f, Yaw(), 0);
		// Turned away, the automatic turn comes back and manual control stays on the target.
		Play.Clean("drag 200 0", "wait 0.5");
		// Setting continueLerpView again brings the view back to the target after the manual drag.
		pp.continueLerpView = true;
		Play.Clean("wait 1");
		Assert.Equal(26.6f, Yaw(), 1);
	}

	[Fact]
	public void MissionEndRecordsTheResultAndGoesBackToTheMap() // StoryController.missionOver
	{
		Play.Fresh();
		// The rounds are read before any mission so the end can show that the count is unchanged.
		int rounds = GameSetting.GetInstance().weaponWithId("100001").restAmmo;
		string[] lose = { "click Tutorials_Story_0", "click OnPlay", "send StoryController missionOver false", "wait 3.1" };
		Play.Clean("load GamePanel");
		Play.Clean(lose);
		// The first loss shows no recommendation. The second one, run through the same steps,
		// does.
		Assert.Null(Play.Obj("failRecommendObject(Clone)"));
		Play.Clean(lose);
		Assert.NotNull(Play.Obj("failRecommendObject(Clone)"));
		Play.Clean("click Tutorials_Story_0", "click OnPlay", "send StoryController missionOver true", "wait 2.9");
		// A win returns to the map within 3.1 s. The next story button appears after a further 0.2
		// s and mission 1 is marked done.
		Assert.Equal("mission", EngineHost.LoadedScene);
		Play.Clean("wait 0.2");
		Assert.NotNull(Play.Obj("Tutorials_Story_1"));
		Assert.True(Play.Player.missionPrecess[1]);
		Assert.Equal(rounds, GameSetting.GetInstance().weaponWithId("100001").restAmmo);
	}
}
