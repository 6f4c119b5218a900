using UnityEngine;

/// <summary>
/// Added to the health item's slot: at full health the slot is grey and takes no clicks. In
/// Protect stories the slot keeps the grey its own update gives it.
/// </summary>
public class CheckHealthRecoverBtn : MonoBehaviour
{
	public IPlayerState iPlayerState;
	SnipUIItemSlot slot;

	void Start()
	{
		slot = GetComponent<SnipUIItemSlot>();
	}

	void Update()
	{
		if(slot.item == GameSetting.GetInstance().weaponConfiguration.healthRecover && slot.iUIItemSlotCallback.enemyType != SFSM_Sniper_Zombie.StoryEnemyType.Protect)
		{
			bool full = iPlayerState.healthRate >= 1f;
			slot.itemEable = !full;
			slot.sprite.color = full ? new Color(0.5f, 0.5f, 0.5f, 1f) : Color.white;
		}
	}
}
