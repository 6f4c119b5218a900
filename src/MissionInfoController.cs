using UnityEngine;
using System;

/// <summary>
/// Mission-info window opened by GameEntry.OnShowMissionInfo; its play button starts the mission.
/// </summary>
public class MissionInfoController : MonoBehaviour
{
	public StaticMissionContent.Mission mission;
	public UILabel typeLabel;
	public UILabel difficultyLabel;

	public void UpdateUI()
	{
		typeLabel.text = mission.type;
		difficultyLabel.text = mission.difficulty.ToString();
	}

	public void OnPlay()
	{
		int index = Array.IndexOf(GameSetting.GetInstance().staticMissionContent.missions, mission);
		GameObject.Find("PanelLogic").GetComponent<GameEntry>().OnStartStory(index);
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
