using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	// The start scene with StoryControl.Start held back (it would leave for FirstLoad at once).
	static StoryControl Login()
	{
		Play.Fresh();
		EngineHost.LoadScene(Scenes.Start);
		StoryControl s = Play.Find<StoryControl>();
		s.enabled = false;
		return s;
	}

	static bool On(string name)
	{
		return Play.Obj(name) != null;
	}

	[Fact]
	public void StartInitsSdkAndLoadsFirstLoad()
	{
		Play.Fresh();
		SwiftSDK.initialized = false;
		Play.Run("load Start");
		Assert.True(SwiftSDK.initialized);
		Play.Run("wait 0.1");
		Assert.Equal("FirstLoad", EngineHost.LoadedScene);
	}

	[Fact]
	public void LoginShowsTipWithoutConsentAndLoadsWithIt()
	{
		Login();
		Assert.Contains("shown: PopupTips", Play.Run("click ClickLoginBtn"));
		Play.Run("wait 1.5", "click ClickLoginBtn", "wait 0.6");
		Assert.False(On("PopupTips"));
		// The repeat tap at 1.5 s started no hide of its own: a new tip stays its full 2 s.
		Play.Run("click ClickLoginBtn", "wait 1.5");
		Assert.True(On("PopupTips"));
		Play.Run("click SureToggle", "click ClickLoginBtn");
		Assert.Equal("FirstLoad", EngineHost.LoadedScene);
	}

	[Fact]
	public void StartButtonShowsStoryAfterDelay()
	{
		Login();
		Play.Run("click startBtn");
		Assert.False(On("loginObj"));
		Assert.True(On("loadToStoryObj"));
		Assert.False(On("storyObj"));
		Assert.Contains("StorySprite: [story_0]", Play.Run("wait 1"));
		Assert.True(On("storyObj"));
	}

	[Fact]
	public void StorySlidesLockAdvanceAndEnd()
	{
		StoryControl s = Login();
		Play.Run("click startBtn", "wait 1", "wait 0.5");
		Assert.Equal(1f, s.StorySprite.color.a, 2);
		// Locked for storyInvalidTime: the tap is ignored and the next sign hidden.
		Assert.Contains("[story_0]", Play.Run("click StorySprite"));
		Assert.False(On("nextObj"));
		Play.Run("wait 1.5");
		Assert.True(On("nextObj"));
		Play.Run("click StorySprite", "wait 0.6");
		Assert.Equal("story_1", s.StorySprite.sprite.name);
		// A tap just before the auto-advance moves on one slide only.
		Play.Run("wait 2.5", "click StorySprite", "wait 0.6");
		Assert.Equal("story_2", s.StorySprite.sprite.name);
		// Untouched, a slide moves on by itself after 3 s.
		Play.Run("wait 3.5");
		Assert.Equal("story_3", s.StorySprite.sprite.name);
		Play.Run("wait 14");
		Assert.Equal("FirstLoad", EngineHost.LoadedScene);
	}

	[Fact]
	public void TimerGivesTimeBetweenStartAndEnd()
	{
		Play.Fresh();
		Timer t = new Timer();
		t.Start();
		Play.Run("wait 2");
		t.End();
		Assert.Equal(2f, float.Parse(t.GetDurTime()), 2);
	}
}
