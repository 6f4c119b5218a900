using UnityEngine;
using SFSM_Sniper_Zombie;

/// <summary>
/// The mission's story: takes the mission GameEntry stored in LevelController.nextMission, gives
/// the HUD its story type, halts while a new-zombie panel is shown and ends the mission.
/// </summary>
public class StoryController : MonoBehaviour
{
	public SnipUIManager snipUIManager;
	public bool isOver;
	public bool isHalted;
	public StoryType storyType;
	public StoryEnemyType enemyType;

	// Awake, so the HUD's slots see the enemy type in their first update.
	void Awake()
	{
		// killAll and boss count kills; timeLimit and protect run against the clock, protect
		// guarding someone.
		string type = LevelController.nextMission.type;
		storyType = (type == "killAll" || type == "boss") ? StoryType.KillingStory : StoryType.TimeLimitStory;
		enemyType = type == "protect" ? StoryEnemyType.Protect : StoryEnemyType.SmallGunNormalZombie;
		snipUIManager.setStoryType(storyType, enemyType);
	}

	// Halts the story and shows the new zombie types; the panel's close calls continueMission.
	public void showNewZombies(string[] zombies)
	{
		isHalted = true;
		snipUIManager.ShowNewZombieTypeController(zombies);
	}

	public void continueMission()
	{
		isHalted = false;
	}

	public void missionOver(bool success)
	{
		isOver = true;
		if(success)
		{
			snipUIManager.ShowSuccessSignObject();
		}else
		{
			snipUIManager.ShowFailedSignObject();
		}
	}
}
