using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene changes through the engine, remembering the scenes left so backLastLevel can return.
/// </summary>
public class LevelController {
	static LevelController instance;

	// The mission the next mission scene plays.
	public static StaticMissionContent.Mission nextMission;

	// Handed to the next scene: a weapon just unlocked, or "bank" / "bank_cash" for the shop.
	public object transmitObject;

	List<string> history = new List<string>();

	public static LevelController GetInstance() {
		if (instance == null) {
			instance = new LevelController();
		}
		return instance;
	}

	public void loadLevel(string name) {
		history.Add(Application.loadedLevelName);
		Application.LoadLevel(name);
	}

	public void loadLevelAsync(string name) {
		loadLevel(name);
	}

	public void loadLevelWithLoadingScen(string name) {
		loadLevel(name);
	}

	// Leaves for good (e.g. a finished mission): the way back is forgotten.
	public void loadLevelWithClearAndLoadingScen(string name) {
		history.Clear();
		Application.LoadLevel(name);
	}

	// Loads the scene left last; with none, reloads the current one.
	public void backLastLevel() {
		string name = Application.loadedLevelName;
		if (history.Count > 0) {
			name = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
		}
		Application.LoadLevel(name);
	}
}
