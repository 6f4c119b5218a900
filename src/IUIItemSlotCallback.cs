// Owner of the HUD item slots: the story's enemy type and item use.
public interface IUIItemSlotCallback
{
	SFSM_Sniper_Zombie.StoryEnemyType enemyType { get; }
	void OnUserItem(WeaponConfiguration.ShopItem item);
}
