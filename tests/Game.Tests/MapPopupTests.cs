/*
 * Checks the popups the map opens on arrival and from its buttons, the gift bags, and the messages
 * the native side sends to the map. Most cases start from MapTests.Story, a save past the tutorial
 * with extra prefs spliced in, load GamePanel, then click or send and read labels, sprites, the
 * player's resources and PlayerPrefs. Load sets needPopupSpecialOff between Fresh and the scene
 * load, so the arrival sees the chosen value.
 */
using UnityEngine;
using Xunit;

// The map's popups on arrival and on its buttons, gift bags and the native callbacks.
public class MapPopupTests
{
	static GameEntry Map { get { return Play.Find<GameEntry>(); } }

	/// <summary>
	/// Starts a story save with the extra prefs, sets whether the gift-bag popup is wanted, then
	/// loads the map; the flag must be set after Fresh, which resets the setting, and before load.
	/// </summary>
	static void Load(string prefs = "", bool giftPopup = false)
	{
		Play.Fresh(MapTests.Story(prefs));
		GameSetting.GetInstance().needPopupSpecialOff = giftPopup;
		Play.Run("load GamePanel");
	}

	[Fact]
	public void NewWeaponNoticeTakesThePlaceOfTheGiftBagPopupOnce()
	{
		// The fifth won mission reaches level 2, whose first locked weapon is the shotgun.
		Play.Fresh("{\"PlayerConfiguration\":\"{\\\"tutorialsState\\\":49,\\\"completeMissionsCount\\\":4}\"}");
		// The mission is chosen directly, missionOver true wins it, and the 3.1 s wait passes
		// before the map is checked.
		LevelController.nextMission = GameSetting.GetInstance().staticMissionContent.missions[2];
		Play.Run("load mission", "send StoryController missionOver true", "wait 3.1");
		NewWeaponNotification n = Play.Find<NewWeaponNotification>();
		Assert.Equal("SHOTGUN", n.nameLabel.text);
		Assert.Equal("Shotgun", n.weaponSprite.spriteName);
		// While the weapon notice is shown no gift-bag popup opens, and transmitObject is left
		// empty.
		Assert.Null(Play.Find<SpecialOffPopupController>());
		Assert.Null(LevelController.GetInstance().transmitObject);
		// After the notice is closed and the map reloaded, the gift-bag popup appears with sprite
		// 2; one more reload shows neither, so each appears once.
		Play.Run("click newWeaponNotification/OnClose", "load GamePanel");
		Assert.Null(Play.Find<NewWeaponNotification>());
		Assert.Equal("2", Play.Find<SpecialOffPopupController>().sprite.spriteName);
		Play.Run("load GamePanel");
		Assert.Null(Play.Find<SpecialOffPopupController>());
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(3, false)]
	public void InterstitialAfterAReturnWithMoreThanThreeSuccesses(int successes, bool shown)
	{
		// On Android the ad request ShowAd 10 is printed after arrival only with more than three
		// stored successes, so four shows it and three does not; adId is reset to 0 either way.
		Play.Fresh(MapTests.Story(",\"score_mission_success\":" + successes));
		Application.platform = RuntimePlatform.Android;
		GameEntry.adId = 1;
		string o = Play.Run("load GamePanel", "wait 0.5");
		Assert.Equal(shown, o.Contains("SwiftSDK ShowAd 10"));
		Assert.Equal(0, GameEntry.adId);
	}

	[Fact]
	public void FailRecommendationAfterTwoFailuresSellsItsItem()
	{
		Play.Fresh(MapTests.Story());
		// Two stored failures make the arrival open the fail recommendation under specialOffParent
		// and reset the count to 0, which is why the last reload shows nothing.
		GameSetting.GetInstance().failTimes = 2;
		Play.Run("load GamePanel");
		FailRecommendViewController f = Play.Find<FailRecommendViewController>();
		Assert.Same(Map.specialOffParent, f.transform.parent);
		Assert.Equal(f.fItem.name, f.nameLabel.text);
		Assert.Equal(0, GameSetting.GetInstance().failTimes);
		// After switching to item 1, updateData refreshes the labels; buying it for 300 takes cash
		// from 3000 to 2700 and brings pack item 1200001 to 4.
		f.fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[1];
		f.updateData();
		Assert.Equal("300", f.priceLabel.text);
		Play.Run("click failRecommendObject(Clone)/OnBuy");
		Assert.Equal(2700, Play.Player.resource.cash);
		Assert.Equal(4, GameSetting.GetInstance().getPackItemNum("1200001"));
		Assert.Null(Play.Find<FailRecommendViewController>());
		Play.Run("load GamePanel");
		Assert.Null(Play.Find<FailRecommendViewController>());
	}

	[Fact]
	public void FailRecommendedWeaponIsHandedOver()
	{
		Play.Fresh(MapTests.Story());
		GameSetting.GetInstance().failTimes = 2;
		// With 6000 cash, buying item 3 leaves 1000, so it costs 5000, and the weapon it holds
		// becomes owned.
		Play.Player.resource.cash = 6000;
		Play.Run("load GamePanel");
		Play.Find<FailRecommendViewController>().fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[3];
		Play.Run("click failRecommendObject(Clone)/OnBuy");
		Assert.Equal(1000, Play.Player.resource.cash);
		Assert.True(GameSetting.GetInstance().weaponWithId("100006").hasWeapon());
	}

	[Fact]
	public void ShortageWindowShowsWhatIsMissingAndOpensTheBank()
	{
		Play.Fresh(MapTests.Story());
		GameSetting.GetInstance().failTimes = 2;
		Play.Run("load GamePanel");
		// With only the starting 3000 cash the same item cannot be bought: the shortage window
		// says 2000 cash is missing, 5000 - 3000, and cash is untouched.
		Play.Find<FailRecommendViewController>().fItem = GameSetting.GetInstance().weaponConfiguration.failRecommendItems[3];
		Play.Run("click failRecommendObject(Clone)/OnBuy");
		LuckOfMoneyController l = Play.Find<LuckOfMoneyController>();
		Assert.Same(Map.specialOffParent, l.transform.parent);
		Assert.Equal("2000", l.shortLabel.text);
		Assert.Equal("cash", l.priceSprite.spriteName);
		Assert.Equal(3000, Play.Player.resource.cash);
		// The bank button passes bank_cash when cash is short, but plain bank for a shortage like
		// Resource(25, 0), which leaves 5 missing against the 20 gold held.
		Play.Run("click luckOfMoneyGameObject(Clone)/OnBank");
		Assert.Equal("bank_cash", LevelController.GetInstance().transmitObject);
		Assert.Equal("shop", EngineHost.LoadedScene);
		Play.Run("load GamePanel");
		Map.ShowLuckOfMoney(new Resource(25, 0));
		Assert.Equal("5", Play.Find<LuckOfMoneyController>().shortLabel.text);
		Play.Run("click luckOfMoneyGameObject(Clone)/OnBank");
		Assert.Equal("bank", LevelController.GetInstance().transmitObject);
	}

	[Fact]
	public void UnpaidGiftBagGrantsNothingAndClosesWithoutLoading()
	{
		// Without a paid answer the buy click closes the popup and the loading overlay, grants
		// nothing, leaves GiftBag0 at 0, gold at 20 and cash at 3000, and keeps the button shown.
		Play.Fresh(MapTests.Story());
		Play.Run("load GamePanel", "click specialOffObject(Clone)/OnBuy");
		Assert.Null(Play.Find<SpecialOffPopupController>());
		Assert.Null(Play.Obj("_Loading(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("GiftBag0"));
		Assert.Equal(20, Play.Player.resource.gold);
		Assert.Equal(3000, Play.Player.resource.cash);
		Assert.True(Map.specialOffBtn.activeSelf);
	}

	[Fact]
	public void PaidGiftBagIsMarkedGrantedAndTheIconMovesOn()
	{
		// With GiftBag1 bought, the second button shows icon 02 and opens the bag with sprite 3;
		// paying for it sets GiftBag2, raises gold from 20 to 220 and cash from 3000 to 43000,
		// updates the top bar and moves the icon on to 03.
		Load(",\"GiftBag1\":1");
		SwiftSDK.answerPaidForTests = true;
		Assert.Equal("dailyTaskIcon02", Map.specialOffBtn_1_sprite.spriteName);
		Play.Run("click specialOffBtn_1");
		Assert.Equal("3", Play.Find<SpecialOffPopupController>().sprite.spriteName);
		Play.Run("click specialOffObject(Clone)/OnBuy");
		Assert.Equal(1, PlayerPrefs.GetInt("GiftBag2"));
		Assert.Equal(220, Play.Player.resource.gold);
		Assert.Equal(43000, Play.Player.resource.cash);
		Assert.Equal("220", Play.Find<TopBarLogic>().goldLabel.text);
		Assert.Equal("dailyTaskIcon03", Map.specialOffBtn_1_sprite.spriteName);
		Assert.Null(Play.Find<SpecialOffPopupController>());
		// The popup from the first button closes on its own close button as well.
		Play.Run("click specialOffBtn", "click specialOffObject(Clone)/OnClose");
		Assert.Null(Play.Find<SpecialOffPopupController>());
	}

	[Fact]
	public void GiftBagButtonsHideWhenEveryBagIsBought()
	{
		// With all four bags bought both buttons hide and no popup opens on arrival, even though
		// the popup flag is on.
		Load(",\"GiftBag0\":1,\"GiftBag1\":1,\"GiftBag2\":1,\"GiftBag3\":1", true);
		Assert.False(Map.specialOffBtn.activeSelf);
		Assert.False(Map.specialOffBtn_1.activeSelf);
		Assert.Null(Play.Find<SpecialOffPopupController>());
	}

	[Fact]
	public void TaskRewardAndEndlessWindowsShowTheirData()
	{
		Load();
		// Each click opens its window: daily tasks under specialOffParent with each task's
		// progress, the online reward counting down from 5:00, and the endless sniper info under
		// missionInfoParent; after 300 s the reward reads READY.
		Play.Run("click dailyTaskBtn", "click onlineRewardBtn", "click OnEndlessSniper");
		DailyTaskViewController d = Play.Find<DailyTaskViewController>();
		Assert.Same(Map.specialOffParent, d.transform.parent);
		Assert.Equal("UPGRADE_WEAPON 0/1\nUPGRADE_WEAPON 0/3", d.tasksLabel.text);
		OnlineRewardsViewController r = Play.Find<OnlineRewardsViewController>();
		Assert.Equal("5:00", r.timeLabel.text);
		EndlessSniperMissionViewController e = Play.Find<EndlessSniperMissionViewController>();
		Assert.Same(Map.missionInfoParent, e.transform.parent);
		Assert.Equal("LV.1", e.levelLabel.text);
		Play.Run("wait 300");
		Assert.Equal("READY", r.timeLabel.text);
	}

	[Fact]
	public void NativePaymentAndGiftsReachTheTopBar()
	{
		Load();
		// A gold2 payment plus gifts of 500 cash and 7 gold take gold from 20 to 147, so the
		// payment brings 120, and cash from 3000 to 3500; the player is marked as paying and the
		// top bar is refreshed.
		Play.Run("send SomeCallBacks PayBack gold2", "send SomeCallBacks AddGiftGold 500", "send SomeCallBacks AddGiftGem 7");
		Assert.Equal(147, Play.Player.resource.gold);
		Assert.Equal(3500, Play.Player.resource.cash);
		Assert.True(Play.Player.isRMBPlayer);
		TopBarLogic bar = Play.Find<TopBarLogic>();
		Assert.Equal("147", bar.goldLabel.text);
		Assert.Equal("3500", bar.cashLabel.text);
	}

	[Fact]
	public void NativePanelEventsMuteAndMaskTheMapAndVideoEndsReachIt()
	{
		// Disabling panel events shows clickMask2 and mutes music; enabling restores music only if
		// it was on before, so a player who had it off stays muted.
		Load();
		Play.Player.isMusicOn = false;
		Play.Run("send SomeCallBacks disablePanelEvent");
		Assert.True(Map.clickMask2.activeSelf);
		Play.Run("send SomeCallBacks enablePanelEvent");
		Assert.False(Map.clickMask2.activeSelf);
		Assert.False(Play.Player.isMusicOn);
		Play.Player.isMusicOn = true;
		Play.Run("send SomeCallBacks disablePanelEvent");
		Assert.False(Play.Player.isMusicOn);
		// The ad-end message counts one video and adds 10 gold, from 20 to 30.
		Play.Run("send SomeCallBacks enablePanelEvent", "send SomeCallBacks OnVungleAdEnd");
		Assert.True(Play.Player.isMusicOn);
		Assert.Equal(1, Play.Player.videoTimes);
		Assert.Equal(30, Play.Player.resource.gold);
	}
}
