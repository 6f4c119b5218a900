// Test helper: a fresh game on a fresh save, driven through the host's scenes and commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static bool registered;

	// Empties the engine, the save (or writes the given prefs JSON) and the game's static state.
	public static void Fresh(string prefsJson = null)
	{
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
		// A new file each time, so PlayerPrefs reads it afresh.
		string old = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
		if (old != null && old.Contains("game-tests-"))
			File.Delete(old);
		string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
		File.WriteAllText(path, prefsJson ?? "{}");
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
		EngineHost.Reset();
		Application.platform = RuntimePlatform.WindowsEditor;
		UnityEngine.Random.InitState(7);
		Clear(typeof(GameSetting), "instance");
		Clear(typeof(LevelController), "instance");
		LevelController.nextMission = null;
		GameSetting.isTrialLevel = false;
		NGUITools.soundVolume = 1f;
		GameEntry.adId = 0;
		GameEntry.toVideoClick = false;
		AdMangager.Instance = null;
		AdMangager.WatchAdGetGoldCountDown = AdMangager.WatchAdGetMoneyCountDown = AdMangager.WatchAdGetGunCountDown = 0;
		SwiftSDK.answerPaidForTests = false;
		CountdownTimer.Restart();
	}

	static void Clear(Type type, string field)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// Runs host command lines and returns what they printed.
	public static string Run(params string[] lines)
	{
		StringWriter o = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(o);
		try
		{
			foreach (string line in lines)
				Commands.Run(line, o);
		}
		finally
		{
			Console.SetOut(console);
		}
		return o.ToString();
	}

	// Run, failing the test on a failed command or a logged script error.
	public static string Clean(params string[] lines)
	{
		string o = Run(lines);
		Assert.DoesNotContain("rror", o);
		return o;
	}

	public static T Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public static GameObject Obj(string nameOrPath)
	{
		return Commands.Lookup(nameOrPath);
	}

	public static PlayerConfiguration Player
	{
		get { return GameSetting.GetInstance().playerConfiguration; }
	}
}
