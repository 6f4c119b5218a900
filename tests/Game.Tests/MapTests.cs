/*
 * Checks the map scene: which mission buttons appear and where, their tint, the signs, navigation
 * to other scenes, the debug panel, the free cash and gold videos, the back key and the rate
 * button. Story builds a save past the tutorial, Finish marks a range of missions as done before
 * loading, and Buttons keeps only mission buttons directly under the map's button panel. Each case
 * then loads the scene and compares names, mission indexes, positions, labels and the name of the
 * loaded scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The map (GamePanel, GameEntry on "PanelLogic"): its buttons, arrival and navigation.
public class MapTests
{
	// A save past the tutorial, with more prefs added to the file.
	public static string Story(string prefs = "")
	{
		// prefs is spliced in before the closing brace, so it must begin with a comma, as in
		// ,"GiftBag1":1.
		return "{\"PlayerConfiguration\":\"{\\\"tutorialsState\\\":49}\"" + prefs + "}";
	}

	static GameEntry Map { get { return Play.Find<GameEntry>(); } }

	static MapButton[] Buttons()
	{
		// Buttons are compared by their direct parent, so mission buttons anywhere else, including
		// deeper under the panel, are left out.
		return UnityEngine.Object.FindObjectsOfType<MapButton>().Where(b => b.transform.parent == Map.mapButtonPanel).ToArray();
	}

	static void Finish(int from, int to)
	{
		// Marks missions from through to - 1 as done, so Finish(2, 52) sets 2 to 51 and leaves 52
		// the lowest unfinished; it writes the player's list directly, so it runs after Fresh and
		// before load.
		for (int i = from; i < to; i++)
			Play.Player.missionPrecess[i] = true;
	}

	[Fact]
	public void TutorialMapShowsFirstMissionAndDebugGrid()
	{
		// A fresh save is in the tutorial: the first visit sets FirstIntoGameEntry and
		// isTrialLevel, one tutorial button shows for mission 1, and the debug grid holds 145
		// buttons with the twelfth at (60, -30, -1).
		Play.Fresh();
		Play.Run("load GamePanel");
		Assert.Equal(1, PlayerPrefs.GetInt("FirstIntoGameEntry"));
		Assert.Equal(1, PlayerPrefs.GetInt("isTrialLevel"));
		MapButton b = Assert.Single(Buttons());
		Assert.Equal("Tutorials_Story_0", b.name);
		Assert.Equal(1, b.missionIndex);
		Transform grid = Map.debugMapButtonPanel;
		Assert.Equal(145, grid.childCount);
		Assert.Equal(new Vector3(60, -30, -1), grid.GetChild(11).localPosition);
	}

	[Fact]
	public void SecondTutorialStateShowsSecondMission()
	{
		// Tutorial state 16 moves the single button to the second tutorial mission, index 2.
		Play.Fresh("{\"PlayerConfiguration\":\"{\\\"tutorialsState\\\":16}\"}");
		Play.Run("load GamePanel");
		MapButton b = Assert.Single(Buttons());
		Assert.Equal("Tutorials_Story_1", b.name);
		Assert.Equal(2, b.missionIndex);
	}

	[Fact]
	public void StoryMapPlacesLowestUnfinishedMissionsApartAndKeepsThem()
	{
		// With missions 2 to 51 done, the four lowest unfinished ones, 52 to 55, get buttons whose
		// prefab follows the mission type, each more than 150 units from the others and from the
		// side objects.
		Play.Fresh(Story());
		Finish(2, 52);
		Play.Run("load GamePanel");
		MapButton[] b = Buttons().OrderBy(x => x.missionIndex).ToArray();
		Assert.Equal(new[] { 52, 53, 54, 55 }, b.Select(x => x.missionIndex));
		Assert.Equal(new[] { "protectMapButton(Clone)", "killAllMapButton(Clone)", "timeLimitMapButton(Clone)", "bossMapButton(Clone)" }, b.Select(x => x.name));
		GameEntry m = Map;
		GameObject[] side = { m.spinnerBtn, m.bankBtn, m.tvBtn, m.goldenBarBtn, m.chrisObject, m.endlessSniperMissionGameObject };
		foreach (MapButton x in b)
		{
			Vector2 p = x.transform.localPosition;
			Assert.All(b.Where(y => y != x), y => Assert.True(Vector2.Distance(p, y.transform.localPosition) > 150));
			Assert.All(side, s => Assert.True(Vector2.Distance(p, s.transform.localPosition) > 150));
		}
		// The placement is saved in the player configuration, so a second load puts each button
		// back at the same position.
		Assert.Contains("\"index\":55", PlayerPrefs.GetString("PlayerConfiguration"));
		Vector3[] before = b.Select(x => x.transform.localPosition).ToArray();
		Play.Run("load GamePanel");
		Assert.Equal(before, Buttons().OrderBy(x => x.missionIndex).Select(x => x.transform.localPosition));
		// These signs and buttons must exist on the story map, and with no task ready the
		// daily-task button does not pulse.
		foreach (string s in new[] { "specialOffBtn", "specialOffBtn_1", "dailyTaskBtn", "onlineRewardBtn", "spinnerNewSignObject", "newSprite", "chrisObject", "chrisSigns1" })
			Assert.True(Play.Obj(s) != null, s);
		Assert.False(m.dailyTaskBtn.GetComponent<TweenScale>().enabled);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(4, 3)]
	[InlineData(70, 4)]
	public void StoryButtonCountFollowsProgress(int finished, int count)
	{
		Play.Fresh(Story());
		// No missions finished gives one button, four give three, and seventy give four.
		Finish(2, 2 + finished);
		Play.Run("load GamePanel");
		Assert.Equal(count, Buttons().Length);
	}

	[Fact]
	public void KillAllButtonsAreTintedByDifficulty()
	{
		Play.Fresh(Story());
		// Missions 2 to 99 are done except 11, 31, 32 and 40, so those get buttons; killAll
		// buttons are tinted red, amber or white, read from colorChangerSprie.
		Finish(2, 100);
		foreach (int i in new[] { 11, 31, 32, 40 })
			Play.Player.missionPrecess[i] = false;
		Play.Run("load GamePanel");
		MapButton[] b = Buttons();
		Func<int, Color> tint = i => b.Single(x => x.missionIndex == i).colorChangerSprie.color;
		Assert.Equal(new Color(1, 0, 0, 1), tint(40));
		Assert.Equal(new Color(1, 0.73f, 0, 1), tint(32));
		Assert.Equal(Color.white, tint(11));
	}

	// A random fill must not draw a mission another button already stands for.
	[Fact]
	public void RandomFilledButtonsStandForDifferentMissions()
	{
		for (int seed = 0; seed < 30; seed++)
		{
			Play.Fresh(Story());
			Finish(2, 100);
			// The seed is set after Fresh and before load so each fill is repeatable; every one of
			// the thirty seeds must give five buttons with five different mission indexes.
			UnityEngine.Random.InitState(seed);
			Play.Run("load GamePanel");
			int[] idx = Buttons().Select(x => x.missionIndex).ToArray();
			Assert.Equal(5, idx.Length);
			Assert.Equal(5, idx.Distinct().Count());
		}
	}

	[Fact]
	public void MapSignsFollowWhatIsReady()
	{
		Play.Fresh(Story());
		// lastDay is today, so the saved task is kept, and with progress 1 it is ready and its
		// button pulses; after 301 s the online reward is ready and its button rotates, while with
		// no gold or cash the new sprite and spinner sign stay hidden.
		Play.Player.lastDay = DateTime.Now.ToString("yyyy-MM-dd");
		Play.Player.resource = new Resource(0, 0);
		Play.Player.dailyTasks = new[] { new DailyTaskController.Task(DailyTaskController.Type.UPGRADE_WEAPON, 1, 5) { progress = 1 } };
		Play.Run("load GamePanel", "wait 301");
		Assert.True(Map.dailyTaskBtn.GetComponent<TweenScale>().enabled);
		Assert.True(Map.onlineRewardBtn.GetComponent<TweenRotation>().enabled);
		Assert.False(Map.newSprite.gameObject.activeSelf);
		Assert.False(Map.spinnerNewSignObject.activeSelf);
	}

	static StaticMissionContent.Mission Mission(int i)
	{
		return GameSetting.GetInstance().staticMissionContent.missions[i];
	}

	[Fact]
	public void MapButtonOpensInfoWhosePlayStartsTheMission()
	{
		Play.Fresh(Story());
		// A killAll button opens the info window for mission 2, and its play button loads the
		// mission scene with that mission as the next one.
		Play.Run("load GamePanel", "click killAllMapButton(Clone)");
		MissionInfoController info = Play.Obj("missionInfoParent/missionInfoObject_C").GetComponent<MissionInfoController>();
		Assert.Same(Mission(2), info.mission);
		Assert.Equal("killAll", info.typeLabel.text);
		Play.Run("click missionInfoObject_C/OnPlay", "wait 0.1");
		Assert.Equal("mission", EngineHost.LoadedScene);
		Assert.Same(Mission(2), LevelController.nextMission);
	}

	[Fact]
	public void TutorialButtonsShowOneMissionAndStartTheNext()
	{
		Play.Fresh();
		// The tutorial info button shows mission 1, and the start button sets mission 1 as the
		// next.
		Play.Run("load GamePanel", "click OnShowTutorials1MissionInfo");
		Assert.Same(Mission(1), Play.Find<MissionInfoController>().mission);
		Play.Run("click OnStartTutorials0Story");
		Assert.Same(Mission(1), LevelController.nextMission);
	}

	[Theory]
	[InlineData("OnEquipManager", "Equip", true)]
	[InlineData("OnWeaponManager", "weapon", true)]
	[InlineData("OnTools", "propsManager", true)]
	[InlineData("OnSlot", "slot", true)]
	[InlineData("OnShop", "shop", true)]
	[InlineData("spinnerBtn", "Spinner", true)]
	[InlineData("OnProfile", "profile", true)]
	[InlineData("chrisObject", "ChrisWeapon", true)]
	[InlineData("OnCasinoTable", "CasinoTable", false)]
	[InlineData("OnTest", "street", false)]
	public void NavigationButtonsLoadTheirScene(string button, string scene, bool loading)
	{
		Play.Fresh(Story());
		Play.Run("load GamePanel");
		// The click goes through UICamera directly so the loading overlay can be read before the
		// wait that lets the scene change; the casino table and test buttons change scene without
		// it.
		UICamera.Click(Play.Obj(button));
		Assert.Equal(loading, Play.Find<TopBarLogic>().loadingObject.activeSelf);
		Play.Run("wait 0.1");
		Assert.Equal(scene, EngineHost.LoadedScene);
	}

	[Fact]
	public void BankButtonsTellTheShopWhereFrom()
	{
		Play.Fresh(Story());
		// The bank button records the map as the source and passes bank; the golden bar button
		// records the bottom panel.
		Play.Run("load GamePanel", "click bankBtn");
		Assert.Equal("shop", EngineHost.LoadedScene);
		Assert.Equal(GameSetting.BANK_SOURCE.MAP, GameSetting.GetInstance().bankSource);
		Assert.Equal("bank", LevelController.GetInstance().transmitObject);
		Play.Run("load GamePanel", "click goldenBarBtn");
		Assert.Equal(GameSetting.BANK_SOURCE.BOTTOMPANEL, GameSetting.GetInstance().bankSource);
	}

	[Fact]
	public void DebugPanelTogglesStartsMissionsAndResets()
	{
		Play.Fresh(Story());
		// OnDebug toggles the debug panel, a grid button makes its mission the next one, and reset
		// after a reload returns the tutorial to state 0 with the first tutorial button.
		Play.Run("load GamePanel", "click OnDebug");
		Assert.True(Map.debugMissionGameObject.activeSelf);
		Assert.Equal("11", Map.debugMapButtonPanel.GetChild(11).GetComponent<DebugMapButton>().indexLabel.text);
		Play.Run("click OnDebug");
		Assert.False(Map.debugMissionGameObject.activeSelf);
		Play.Run("click OnDebug");
		UICamera.Click(Map.debugMapButtonPanel.GetChild(11).gameObject);
		Assert.Same(Mission(11), LevelController.nextMission);
		Play.Run("load GamePanel", "click OnDebugReset", "wait 0.1");
		Assert.Equal(0, Play.Player.tutorialsState);
		Assert.Equal("Tutorials_Story_0", Assert.Single(Buttons()).name);
	}

	[Fact]
	public void SlotAndWeaponBackButtonsReturnToTheMap()
	{
		Play.Fresh(Story());
		// The back buttons of the slot and weapon scenes load GamePanel again, and clicking
		// WeaponDetialLogic stays in the weapon scene.
		Play.Run("load GamePanel", "click OnSlot", "click OnBack");
		Assert.Equal("GamePanel", EngineHost.LoadedScene);
		Play.Run("click OnWeaponManager", "click WeaponDetialLogic");
		Assert.Equal("weapon", EngineHost.LoadedScene);
		Play.Run("click Back");
		Assert.Equal("GamePanel", EngineHost.LoadedScene);
	}

	// Watch-ad counts of the day that many days from today.
	static string Watched(int days, int count)
	{
		// The date is written with DateTime's default ToString, and both watch counters get the
		// same count.
		return "{\"time_janedoe\":\"" + DateTime.Now.AddDays(days) + "\",\"WatchAdGetMoneyStr\":" + count + ",\"WatchAdGetGoldStr\":" + count + "}";
	}

	[Fact]
	public void FreeCashVideoPaysAndCoolsDown()
	{
		Play.Fresh();
		// One video pays 1500, from 3000 to 4500, shows a toast, counts one watch and starts a 20
		// s cooldown that greys the sprite and disables the collider until 20.1 s have passed.
		Play.Run("load GamePanel", "click FreeCashBtn");
		Assert.Equal(4500, Play.Player.resource.cash);
		Assert.Equal("4500", Play.Find<TopBarLogic>().cashLabel.text);
		Assert.Equal("Get 1500 cash !", Play.Find<NewToast>().label.text);
		Assert.Equal(1, PlayerPrefs.GetInt(AdMangager.WatchAdGetMoneyStr));
		GameEntry m = Map;
		Assert.Equal("20", m.CashCountdownLabel.text);
		Assert.Equal(Color.gray, m.CashSprite.color);
		Assert.False(m.FreeCashBtn.GetComponent<BoxCollider>().enabled);
		Play.Run("wait 20.1");
		Assert.False(m.CashCountdownLabel.gameObject.activeSelf);
		Assert.True(m.FreeCashBtn.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void FreeCashHidesAfterTenADayAndANewDayBringsItBack()
	{
		// Nine watched today plus this one makes ten and hides the button; ten from yesterday are
		// cleared on arrival and both free buttons show again.
		Play.Fresh(Watched(0, 9));
		Play.Run("load GamePanel", "click FreeCashBtn");
		Assert.False(Map.FreeCashBtn.activeSelf);
		Play.Fresh(Watched(-1, 10));
		Play.Run("load GamePanel");
		Assert.Equal(0, PlayerPrefs.GetInt(AdMangager.WatchAdGetMoneyStr));
		Assert.True(Map.FreeCashBtn.activeSelf);
		Assert.True(Play.Find<TopBarLogic>().freeGoldBtn.activeSelf);
	}

	[Fact]
	public void FreeGoldThroughTheTopBarPaysOncePerCooldown()
	{
		Play.Fresh();
		// Each paid gold video adds 10, from 20 to 30 and then 40; a click during the cooldown
		// pays nothing, so the counter shows two watches.
		Play.Run("load GamePanel", "click freeGoldBtn");
		TopBarLogic bar = Play.Find<TopBarLogic>();
		Assert.Equal("30", bar.goldLabel.text);
		Assert.Equal(Color.gray, bar.goldSprite.color);
		Play.Run("click freeGoldBtn");
		Assert.Equal(30, Play.Player.resource.gold);
		Play.Run("wait 20.1", "click freeGoldBtn");
		Assert.Equal(40, Play.Player.resource.gold);
		Assert.Equal(2, PlayerPrefs.GetInt(AdMangager.WatchAdGetGoldStr));
	}

	[Fact]
	public void VungleGoldIsAddedAtOnceAndShownAfterItsFlight()
	{
		Play.Fresh(Story());
		// The ad-end message adds 10 gold at once, but the top bar shows 20 until the flying gold
		// ends after about a second.
		Play.Run("load GamePanel", "send PanelLogic OnVungleAdEnd");
		Assert.Equal(1, Play.Player.videoTimes);
		Assert.Equal(30, Play.Player.resource.gold);
		TopBarLogic bar = Play.Find<TopBarLogic>();
		Assert.Equal("20", bar.goldLabel.text);
		Assert.False(Map.vungleGoldFlyObject.GetComponent<VungleGoldTopController>().bg.gameObject.activeSelf);
		Play.Run("wait 1.1");
		Assert.Equal("30", bar.goldLabel.text);
		// Checked with == null so that a destroyed fly object counts as gone.
		Assert.True(Map.vungleGoldFlyObject == null);
		Assert.True(Map.topBarGoldObject.GetComponent<TweenScale>().enabled);
	}

	[Fact]
	public void VideoGunSignFollowsTheLastPartlyWatchedWeapon()
	{
		Play.Fresh();
		Play.Run("load GamePanel");
		// With no videos watched the sign shows the first gun at 0/3; one video of weapon 100005
		// moves it to another sign at 1/3, and clicking opens that weapon's buy confirm in the
		// weapon scene.
		Assert.True(Map.gun3[0].activeSelf);
		Assert.Equal("0/3", Play.Obj("toVideoBtn/videotimes").GetComponent<UILabel>().text);
		Play.Fresh("{\"VideoTimes100005\":1}");
		Play.Run("load GamePanel");
		Assert.False(Map.gun3[0].activeSelf);
		Assert.True(Map.gun4[1].activeSelf);
		Assert.Equal("1/3", Play.Obj("toVideoBtn/videotimes").GetComponent<UILabel>().text);
		Play.Run("click toVideoBtn");
		Assert.Equal("weapon", EngineHost.LoadedScene);
		Assert.Equal("zuolun", Play.Find<WeaponBuyConfirmLogic>().weapon.name);
	}

	[Fact]
	public void BackKeyQuitsOnlyAfterTheTutorialAndWhenNotLoading()
	{
		Play.Fresh();
		// Escape does nothing during the tutorial or while the top bar's loading is shown; after a
		// reload past the tutorial it quits the game.
		Assert.DoesNotContain("quit", Play.Run("load GamePanel", "key Escape"));
		Play.Fresh(Story());
		Play.Run("load GamePanel");
		Play.Find<TopBarLogic>().showLoading();
		Assert.DoesNotContain("quit", Play.Run("key Escape"));
		Play.Run("load GamePanel");
		Assert.Contains("(the game quit)", Play.Run("key Escape"));
	}

	[Fact]
	public void HoldingTheRateButtonFourSecondsOpensTheGift()
	{
		Play.Fresh(Story());
		// The first press is released after 3 s, so the hold starts over; the second press is
		// still unopened at 3 s and opened by 4.1 s, and isOpenSuccess is private, so it is read
		// through reflection.
		Play.Run("load GamePanel", "send PanelLogic OnPressRateBtn", "wait 3", "send PanelLogic OnReleaseRateBtn", "send PanelLogic OnPressRateBtn", "wait 3");
		System.Reflection.FieldInfo open = typeof(GameEntry).GetField("isOpenSuccess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.False((bool)open.GetValue(Map));
		Play.Run("wait 1.1");
		Assert.True((bool)open.GetValue(Map));
	}
}
