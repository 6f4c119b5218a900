/*
 * These tests check that weapon purchases, upgrades and ammo buys change the player's resources
 * and stay in the prefs file. Restart hands the file's current text to Play.Fresh, which builds a
 * new GameSetting from it, so a value still present afterwards was saved. Some tests instead start
 * from a hand-written prefs JSON that sets resources, the mission count and pack entries.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StateTests
{
	static GameSetting G
	{
		get { return GameSetting.GetInstance(); }
	}

	// Quits and starts again on the same prefs file's contents.
	static void Restart()
	{
		// The file is read before Fresh runs, because Fresh deletes it and writes the new one from
		// this text.
		Play.Fresh(File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")));
	}

	[Fact]
	public void WeaponBuyUpgradeAndAmmoSurviveRestart()
	{
		Play.Fresh();
		UserWeapon glock = G.weaponWithName("glock"), mp5 = G.weaponWithName("mp5");
		Assert.Equal(20, glock.damage);
		Assert.Equal(500, glock.nextLevelResource.cash);
		// The glock is owned from the start, so buy upgrades it, and damage goes from 20 to 24.
		Assert.True(glock.buy());
		Assert.Equal(24, glock.damage);
		Assert.Equal(28, glock.NextLevelDamage);
		Assert.Equal(1500, mp5.nextLevelResource.cash);
		Assert.True(mp5.buy());
		Assert.Equal(150, mp5.restAmmo);
		Assert.Equal(15, glock.buyAmmoResource().cash);
		Assert.True(G.buyAmmo(glock));
		Restart();
		Assert.Equal(1, G.weaponWithName("glock").level);
		Assert.Equal(60 + 3 * 14, G.weaponWithName("glock").restAmmo);
		Assert.Equal(0, G.weaponWithName("mp5").level);
		// Cash is 3000 minus 500 for the glock upgrade, 1500 for the mp5 and 15 for the glock's
		// ammo.
		Assert.Equal(3000 - 500 - 1500 - 15, Play.Player.resource.cash);
		glock = G.weaponWithName("glock");
		glock.UpgradeSu(glock.id, glock.maxLevel);
		// An upgrade past maxLevel leaves the level at maxLevel.
		glock.UpgradeSu(glock.id, glock.level + 1);
		Assert.Equal(glock.maxLevel, glock.level);
	}

	[Fact]
	public void BuyRefusedAndNothingChangedWhenGoldOrCashShort()
	{
		// The save has gold 29 and cash 1499, one short of each price below. The mission count of
		// 5 is the one that unlocks the Shotgun in the next test.
		Play.Fresh("{\"PlayerConfiguration\":\"{\\\"completeMissionsCount\\\":5,\\\"resource\\\":{\\\"gold\\\":29,\\\"cash\\\":1499}}\"}");
		// mp5 costs 1500 cash, the sniper 30 gold.
		foreach (string name in new[] { "mp5", "sniper" })
		{
			Assert.False(G.weaponWithName(name).buy());
			Assert.False(G.weaponWithName(name).hasWeapon());
		}
		Restart();
		Assert.Equal(29, Play.Player.resource.gold);
		Assert.Equal(1499, Play.Player.resource.cash);
		// After a restart the refused buys have changed neither resource and added no pack entry.
		Assert.Null(G.GetPackItem("100002"));
	}

	[Fact]
	public void WeaponLockedUntilPlayerLevelWithUnlockPrice()
	{
		Play.Fresh();
		UserWeapon shotgun = G.weaponWithName("Shotgun");
		Assert.True(shotgun.isLocked);
		Assert.Equal(10, shotgun.nextLevelResource.gold);
		Play.Player.completeMissionsCount = 5;
		// At a mission count of 5 the unlock price in gold (10) gives way to the cash price
		// (2500).
		Assert.False(shotgun.isLocked);
		Assert.Equal(2500, shotgun.nextLevelResource.cash);
	}

	[Fact]
	public void FreeBuyGrantsUpgradesAndStopsAtTopLevel()
	{
		Play.Fresh();
		UserWeapon sniper = G.weaponWithName("sniper");
		sniper.FreeBuy();
		Assert.Equal(0, sniper.level);
		sniper.FreeBuy();
		sniper.FreeBuy();
		// After three free buys the level is 1 and NextLevelDamage equals damage, which marks the
		// top level.
		Assert.Equal(1, sniper.level);
		Assert.Equal(sniper.damage, sniper.NextLevelDamage);
		Restart();
		Assert.Equal(1, G.weaponWithName("sniper").level);
	}

	[Fact]
	public void AmmoRulesTrialSawAndShortage()
	{
		Play.Fresh("{\"PlayerConfiguration\":\"{\\\"resource\\\":{\\\"gold\\\":0,\\\"cash\\\":60}}\"}");
		UserWeapon glock = G.weaponWithName("glock"), saw = G.weaponWithName("electricSaw");
		// A trial level lends endless ammo and keeps the saved count.
		GameSetting.isTrialLevel = true;
		glock.restAmmo = 5;
		// In a trial the glock reads 999 whatever is written. Once the trial flag is cleared, the
		// saved 60 is back.
		Assert.Equal(999, glock.restAmmo);
		GameSetting.isTrialLevel = false;
		Assert.Equal(60, glock.restAmmo);
		// The chainsaw's fuel counts units, not clips.
		saw.FreeBuy();
		Assert.Equal(5, Play.Player.oil);
		// The first free buy gives 5 fuel. A buy adds 5 more for 50 cash, so 60 becomes 10. The
		// glock's 15-cash ammo is then refused, leaving ammo and cash unchanged.
		Assert.True(G.buyAmmo(saw));
		Assert.Equal(10, Play.Player.oil);
		Assert.Equal(10, Play.Player.resource.cash);
		Assert.False(G.buyAmmo(glock));
		Assert.Equal(60, glock.restAmmo);
		Assert.Equal(10, Play.Player.resource.cash);
	}

	[Fact]
	public void HandWrittenSaveIsReadByTheMap()
	{
		Play.Fresh("{\"PlayerConfiguration\":\"{\\\"completeMissionsCount\\\":10,\\\"resource\\\":{\\\"gold\\\":77,\\\"cash\\\":1234},"
			+ "\\\"pack\\\":{\\\"pack\\\":[{\\\"id\\\":\\\"100003\\\",\\\"num\\\":14,\\\"level\\\":2}]}}\"}");
		string o = Play.Run("load GamePanel");
		Assert.Contains("goldLabel: \"77\"", o);
		Assert.Contains("cashLabel: \"1234\"", o);
		// The save's mission count of 10 gives player level 3. The Shotgun entry's level 2 and
		// count 14 appear as damage 84 and 14 rounds. With no glock entry, the glock is not owned.
		Assert.Equal(3, Play.Player.GetLevel());
		Assert.Equal(84, G.weaponWithName("Shotgun").damage);
		Assert.Equal(14, G.weaponWithName("Shotgun").restAmmo);
		Assert.False(G.weaponWithName("glock").hasWeapon());
	}
}
