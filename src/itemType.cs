// Item kinds the in-mission purchase prompt offers.
public enum itemType
{
	none,
	bullet,
	Timefreeze,
	zombieAttractTarget,
	HeadLargen,
	HealthRecover
}
