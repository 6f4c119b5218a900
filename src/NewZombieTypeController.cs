using UnityEngine;

/// <summary>
/// Panel introducing new zombie types, one a page; closing the last page tells the HUD, which
/// fades the panel out and resumes the mission.
/// </summary>
public class NewZombieTypeController : MonoBehaviour
{
	public SnipUIManager snipUIManager;
	public UISprite zombieSprite;
	public UILabel zombieLabel;
	string[] zombies;
	int index;

	public void setZombies(string[] zombies)
	{
		this.zombies = zombies;
		index = 0;
		showZombie();
	}

	void showZombie()
	{
		zombieSprite.spriteName = zombies[index];
		zombieLabel.text = zombies[index];
	}

	// Close button: the next zombie, or after the last the panel closes.
	public void OnClose()
	{
		index ++;
		if(index < zombies.Length)
		{
			showZombie();
		}else
		{
			snipUIManager.hideNewZombieTypeController();
		}
	}
}
