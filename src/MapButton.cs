using UnityEngine;

/// <summary>
/// Story-map mission button: a click opens its mission's info window.
/// </summary>
public class MapButton : MonoBehaviour
{
	public int missionIndex;
	public UISprite colorChangerSprie;

	void OnClick()
	{
		GameObject.Find("PanelLogic").GetComponent<GameEntry>().OnShowMissionInfo(missionIndex);
	}
}
