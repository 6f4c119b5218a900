// Player state the HUD reads.
public interface IPlayerState
{
	// hp / maxHp, 1 when full.
	float healthRate { get; }
}
