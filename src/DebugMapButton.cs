using UnityEngine;

/// <summary>
/// Debug-panel button: shows its mission index, a click starts that mission.
/// </summary>
public class DebugMapButton : MonoBehaviour
{
	public int missionIndex;
	public UILabel indexLabel;

	void Start()
	{
		indexLabel.text = missionIndex.ToString();
	}

	void OnClick()
	{
		GameObject.Find("PanelLogic").GetComponent<GameEntry>().OnStartStory(missionIndex);
	}
}
