using System.Collections;
using UnityEngine;
using SFSM_Sniper_Zombie;

/// <summary>
/// The mission's story: takes the mission GameEntry stored in LevelController.nextMission, gives
/// the HUD its story type, halts while a new-zombie panel is shown and ends the mission, recording
/// its result for the map.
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

	// Records the result that the map reads on return, shows the sign, then goes back to the map.
	public void missionOver(bool success)
	{
		isOver = true;
		GameSetting setting = GameSetting.GetInstance();
		PlayerConfiguration player = setting.playerConfiguration;
		if(success)
		{
			snipUIManager.ShowSuccessSignObject();
			// Replays drawn past the progress list (indices 100 and up) are not tracked there.
			int index = System.Array.IndexOf(setting.staticMissionContent.missions, LevelController.nextMission);
			if(index < player.missionPrecess.Length)
			{
				player.missionPrecess[index] = true;
			}
			// A level gained unlocks weapons; the first of them is handed to the map's notice.
			UserWeapon[] locked = System.Array.FindAll(setting.weapons, w => w.isLocked);
			player.completeMissionsCount++;
			UserWeapon unlocked = System.Array.Find(locked, w => !w.isLocked);
			if(unlocked != null)
			{
				LevelController.GetInstance().transmitObject = unlocked;
			}
			PlayerPrefs.SetInt("score_mission_success", PlayerPrefs.GetInt("score_mission_success") + 1);
			// A won tutorial mission opens the map's next stage: mission 2, then the story map.
			if(index == 1 && player.tutorialsState <= 15)
			{
				player.tutorialsState = 16;
			}
			else if(index == 2 && player.tutorialsState <= 48)
			{
				player.tutorialsState = 49;
			}
		}else
		{
			snipUIManager.ShowFailedSignObject();
			setting.failTimes++;
		}
		GameEntry.adId = 1;
		// Leaving: the clips' rounds go back to the pack and the game is saved.
		snipUIManager.playerPropsManager.OnGameExit();
		StartCoroutine(backToMap());
	}

	IEnumerator backToMap()
	{
		yield return new WaitForSeconds(3f);
		LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
	}
}
