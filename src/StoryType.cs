namespace SFSM_Sniper_Zombie
{
	// KillingStory counts kills; TimeLimitStory runs against the clock.
	public enum StoryType
	{
		KillingStory,
		TimeLimitStory
	}
}
