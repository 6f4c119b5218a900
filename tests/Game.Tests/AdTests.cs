/*
 * Checks the ad and payment layer through scripted play: the rewarded cash video on each platform,
 * delayed ads, payment results, where toasts and the loading overlay go, the daily watch-ad
 * counters and their cooldowns. Each test calls Play.Fresh, sometimes with saved prefs as JSON,
 * then drives the game with Play.Run commands such as load, click, send and wait. It reads the
 * outcome from the player's resources, PlayerPrefs or the text that Run returns. Static switches
 * such as Application.platform and the SDK's paid-answer flag are set after Fresh and before the
 * steps that depend on them.
 */
using System;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Saved prefs whose player configuration has tutorialsState 49, the same save that
	/// MapTests.Story builds for a game past the tutorial; the configuration is itself a JSON
	/// string, so its quotes are escaped twice.
	/// </summary>
	const string Over = "{\"PlayerConfiguration\":\"{\\\"tutorialsState\\\":49}\"}";

	static int Cash
	{
		get { return Play.Player.resource.cash; }
	}

	[Fact]
	public void VideoRewardByPlatform()
	{
		Play.Fresh();
		// On the default platform the reward is paid at once: the starting 3000 cash plus 1500
		// gives 4500.
		Play.Run("load GamePanel", "click FreeCashBtn");
		Assert.Equal(4500, Cash);
		// Android asks the SDK; the reward comes once, with the device's answer.
		Play.Fresh();
		Application.platform = RuntimePlatform.Android;
		// On Android the click only prints a ShowAd request for the SDK, so cash stays at 3000
		// until a result message arrives.
		Assert.Contains("SwiftSDK ShowAd 22", Play.Run("load GamePanel", "click FreeCashBtn"));
		Assert.Equal(3000, Cash);
		// The same result message is sent twice but pays only once, so cash ends at 4500 and not
		// 6000.
		Play.Run("send AdVedioCallBack handleResult 1", "send AdVedioCallBack handleResult 1");
		Assert.Equal(4500, Cash);
		// iOS saves music and sound and turns them off while the video plays.
		Play.Fresh();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Play.Run("load GamePanel", "click FreeCashBtn");
		// The callback's saved flags keep the player's earlier settings, which start on, while the
		// player's own music and sound are switched off.
		Assert.True(AdVedioCallBack.isMusicOn && AdVedioCallBack.isSoundOn);
		Assert.False(Play.Player.isMusicOn || Play.Player.isSoundOn);
	}

	[Fact]
	public void DelayedAdWaitsThenShows()
	{
		// Past the tutorial and without no_ads, an ad delayed by one second must not have run at
		// 0.9 s and must have run by 1.1 s.
		Play.Fresh(Over);
		Play.Run("load GamePanel");
		int n = 0;
		// The coroutine runs on the ad manager instance, so it advances with the same waits as the
		// scene; the callback counts how often the ad is shown.
		AdMangager.Instance.StartCoroutine(AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd01, 1, () => n++));
		Play.Run("wait 0.9");
		Assert.Equal(0, n);
		Play.Run("wait 0.2");
		Assert.Equal(1, n);
	}

	[Fact]
	public void DelayedAdShowsNothingWithNoAdsOrDuringTutorial()
	{
		// The first save sets no_ads past the tutorial, and the second is empty and so still in
		// the tutorial; in both the 0.2 s delay passes without a call.
		foreach (string prefs in new[] { "{\"no_ads\":1,\"PlayerConfiguration\":\"{\\\"tutorialsState\\\":49}\"}", "{}" })
		{
			Play.Fresh(prefs);
			Play.Run("load GamePanel");
			int n = 0;
			AdMangager.Instance.StartCoroutine(AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd01, 0.2f, () => n++));
			Play.Run("wait 0.5");
			Assert.Equal(0, n);
		}
	}

	[Fact]
	public void PayResultCallsSuccessOrFailAndHidesLoading()
	{
		Play.Fresh();
		Play.Run("load GamePanel");
		string paid = null;
		int failed = 0;
		// With a paid answer forced, the success callback receives the product id, IsPrice is
		// stored as the string true, and the loading overlay is gone after a short wait.
		SwiftSDK.answerPaidForTests = true;
		PaymentTool.PurchaseProduct("sku1", 999, 999, s => paid = s, () => failed++);
		Play.Run("wait 0.1");
		Assert.Equal("sku1", paid);
		Assert.Equal("true", PlayerPrefs.GetString("IsPrice"));
		Assert.Null(Play.Obj("_Loading(Clone)"));
		// A refused payment calls the fail callback once, leaves paid at the first id and still
		// removes the loading overlay.
		SwiftSDK.answerPaidForTests = false;
		PaymentTool.PurchaseProduct("sku2", 999, 999, s => paid = s, () => failed++);
		Play.Run("wait 0.1");
		Assert.Equal(1, failed);
		Assert.Equal("sku1", paid);
		Assert.Null(Play.Obj("_Loading(Clone)"));
	}

	[Fact]
	public void ToastUnderLastUIRootAndLoadingUnderCamera()
	{
		Play.Fresh();
		Play.Run("load GamePanel");
		AdMangager.Instance.CreateToast("hi");
		NewToast t = Play.Find<NewToast>();
		// With one UI root the toast is parented to its Camera and placed at (0, -225, -100) in
		// that parent's space.
		Assert.Equal("Camera", t.transform.parent.name);
		Assert.Equal(new Vector3(0, -225, -100), t.transform.localPosition);
		Assert.Equal("hi", t.label.text);
		AdMangager.Instance.CreateLoading();
		Assert.NotNull(Play.Obj("Camera/_Loading(Clone)"));
		AdMangager.Instance.HideLoading();
		Play.Run("wait 0.1");
		Assert.Null(Play.Obj("_Loading(Clone)"));
		// With a second UI root the toast goes under the last one, on layer 20.
		GameObject root = new GameObject("UI Root 2");
		// The new root needs a UIRoot component and a child object for the toast to be parented
		// to.
		root.AddComponent<UIRoot>();
		new GameObject("Cam2").transform.parent = root.transform;
		AdMangager.Instance.CreateToast("two");
		// Two toasts now exist, so the new one is picked by its text.
		NewToast t2 = Array.Find(UnityEngine.Object.FindObjectsOfType<NewToast>(), x => x.label.text == "two");
		Assert.Equal("Cam2", t2.transform.parent.name);
		Assert.Equal(20, t2.gameObject.layer);
	}

	[Fact]
	public void IsNewDayResetsCountsOnNewDayMonthOrYear()
	{
		Play.Fresh();
		PlayerPrefs.SetInt(AdMangager.WatchAdGetGoldStr, 4);
		// On a fresh save the first check reports a new day and clears the gold counter from 4 to
		// 0; a second check on the same day returns false.
		Assert.True(AdMangager.IsNewDay());
		Assert.Equal(0, PlayerPrefs.GetInt(AdMangager.WatchAdGetGoldStr));
		Assert.False(AdMangager.IsNewDay());
		DateTime now = DateTime.Now;
		// A stored time one day, one month or one year back counts as a new day in each case and
		// clears the money counter.
		foreach (DateTime d in new[] { now.AddDays(-1), now.AddMonths(-1), now.AddYears(-1) })
		{
			PlayerPrefs.SetString(AdMangager.TimeStr, d.ToString());
			PlayerPrefs.SetInt(AdMangager.WatchAdGetMoneyStr, 4);
			Assert.True(AdMangager.IsNewDay());
			Assert.Equal(0, PlayerPrefs.GetInt(AdMangager.WatchAdGetMoneyStr));
		}
	}

	[Fact]
	public void WatchAdButtonsActiveForTenADay()
	{
		// Nine watches of each kind leave both buttons active; one more of each makes ten and
		// disables both, so the daily limit is ten.
		Play.Fresh("{\"WatchAdGetGoldStr\":9,\"WatchAdGetMoneyStr\":9}");
		Assert.True(AdMangager.GetGoldIsActive() && AdMangager.GetMoneyIsActive());
		AdMangager.UpdateGetGoldNum();
		AdMangager.UpdateGetMoneyNum();
		Assert.False(AdMangager.GetGoldIsActive() || AdMangager.GetMoneyIsActive());
	}

	[Fact]
	public void CooldownsRunTwentySecondsOfRealTime()
	{
		Play.Fresh();
		Play.Run("load GamePanel");
		// With the time scale at zero the countdowns can only advance on real time: after 10 s
		// each 20 s countdown reads about 10, and after 20.1 s all three are at zero.
		Time.timeScale = 0;
		AdMangager.Instance.StartWatchAdGetGoldCountDown();
		AdMangager.Instance.StartWatchAdGetMoneyCountDown();
		AdMangager.Instance.StartWatchAdGetGunCountDown();
		Play.Run("wait 10");
		Assert.Equal(10f, AdMangager.WatchAdGetGoldCountDown, 1);
		Assert.Equal(10f, AdMangager.WatchAdGetMoneyCountDown, 1);
		Assert.Equal(10f, AdMangager.WatchAdGetGunCountDown, 1);
		Play.Run("wait 10.1");
		Assert.Equal(0f, AdMangager.WatchAdGetGoldCountDown + AdMangager.WatchAdGetMoneyCountDown + AdMangager.WatchAdGetGunCountDown);
	}

	[Fact]
	public void TwoSumGivesFirstPair()
	{
		// TwoSum returns the indexes of the first pair that adds up to the target, here 2 + 4 = 6
		// at indexes 1 and 2, and {0, 0} when no pair does, as 1 + 2 never reaches 9.
		AdMangager a = new GameObject("a").AddComponent<AdMangager>();
		Assert.Equal(new[] { 1, 2 }, a.TwoSum(new[] { 3, 2, 4 }, 6));
		Assert.Equal(new[] { 0, 0 }, a.TwoSum(new[] { 1, 2 }, 9));
	}
}
