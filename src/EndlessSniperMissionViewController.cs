using UnityEngine;

/// <summary>
/// Endless-sniper window: shows the player's level.
/// </summary>
public class EndlessSniperMissionViewController : MonoBehaviour
{
	public GameEntry gameEntry;
	public UILabel levelLabel;

	public void updateData()
	{
		levelLabel.text = "LV." + GameSetting.GetInstance().playerConfiguration.GetLevel();
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
