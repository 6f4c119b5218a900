using UnityEngine;

/// <summary>
/// Online-reward window: the time left until the reward, or that it is ready; collect pays it and
/// starts the next countdown.
/// </summary>
public class OnlineRewardsViewController : MonoBehaviour
{
	public TopBarLogic topBarLogic;
	public GameEntry gameEntry;
	public UILabel timeLabel;
	public int rewardGold = 5;

	void Update()
	{
		updateData();
	}

	public void updateData()
	{
		if (CountdownTimer.IsEnd())
		{
			timeLabel.text = "READY";
		}
		else
		{
			int s = CountdownTimer.GetLeftSeconds();
			timeLabel.text = (s / 60) + ":" + (s % 60).ToString("00");
		}
	}

	public void OnCollect()
	{
		if (CountdownTimer.IsEnd())
		{
			GameSetting.GetInstance().addGold(rewardGold);
			CountdownTimer.Restart();
			topBarLogic.updateUserInfo();
		}
		Destroy(gameObject);
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
