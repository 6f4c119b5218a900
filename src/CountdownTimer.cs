using UnityEngine;

/// <summary>
/// The online-reward countdown in real time: it runs from the game's start and again from each Restart.
/// </summary>
public class CountdownTimer {
	public static float duration = 300f;
	static float endTime = duration;

	public static bool IsEnd() {
		return Time.realtimeSinceStartup >= endTime;
	}

	public static int GetLeftSeconds() {
		return IsEnd() ? 0 : (int)System.Math.Ceiling(endTime - Time.realtimeSinceStartup);
	}

	// Starts the next countdown, e.g. after the reward was collected.
	public static void Restart() {
		endTime = Time.realtimeSinceStartup + duration;
	}
}
