using UnityEngine;

/// <summary>
/// Daily-task window: one line per task of today, "TYPE progress/target"; collect pays the finished ones.
/// </summary>
public class DailyTaskViewController : MonoBehaviour
{
	public GameEntry gameEntry;
	public UILabel tasksLabel;

	public void updateData()
	{
		string text = "";
		foreach (DailyTaskController.Task task in GameSetting.GetInstance().dailyTaskController.tasks)
		{
			text += task.type + " " + task.progress + "/" + task.target + (task.collected ? " OK" : "") + "\n";
		}
		tasksLabel.text = text.TrimEnd('\n');
	}

	public void OnCollect()
	{
		DailyTaskController controller = GameSetting.GetInstance().dailyTaskController;
		foreach (DailyTaskController.Task task in controller.tasks)
		{
			controller.getReward(task);
		}
		updateData();
		// Refreshes the daily-task button and the top bar.
		gameEntry.updateData();
		gameEntry.updateTopBar();
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
