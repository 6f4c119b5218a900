namespace SFSM_Sniper_Zombie
{
	// Who the story's enemies are; in Protect stories someone must be kept alive.
	public enum StoryEnemyType
	{
		SmallGunNormalZombie,
		Protect
	}
}
