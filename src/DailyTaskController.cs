using System;

/// <summary>
/// Today's tasks, kept in the save: records count toward them, finished ones pay gold once collected.
/// </summary>
public class DailyTaskController {
	public enum Type {
		UPGRADE_WEAPON
	}

	public class Task {
		public Type type;
		public int target;
		public int progress;
		public int gold;
		public bool collected;

		public Task() {
		}

		public Task(Type type, int target, int gold) {
			this.type = type;
			this.target = target;
			this.gold = gold;
		}

		public bool isCompleted() {
			return progress >= target;
		}
	}

	public Task[] tasks {
		get { return GameSetting.GetInstance().playerConfiguration.dailyTasks; }
	}

	// A new day's tasks (GameSetting.checkTime calls this when the date changes).
	public void newDay() {
		GameSetting.GetInstance().playerConfiguration.dailyTasks = new Task[] {
			new Task(Type.UPGRADE_WEAPON, 1, 5),
			new Task(Type.UPGRADE_WEAPON, 3, 15)
		};
	}

	public void addTaskRecord(Type type) {
		foreach (Task t in tasks) {
			if (t.type == type && t.progress < t.target) {
				t.progress++;
			}
		}
		GameSetting.GetInstance().save();
	}

	public bool hasCompletedMissionButNotGetReward() {
		return Array.Exists(tasks, t => t.isCompleted() && !t.collected);
	}

	public bool isAllCollect() {
		return Array.TrueForAll(tasks, t => t.collected);
	}

	// Pays a finished task's gold once; false when it is unfinished or already paid.
	public bool getReward(Task task) {
		if (!task.isCompleted() || task.collected) {
			return false;
		}
		task.collected = true;
		GameSetting.GetInstance().addGold(task.gold);
		return true;
	}
}
