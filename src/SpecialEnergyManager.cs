// The special energy: the local player's game heat, which the host reports (GameHeatChanged, kept in PlayerInfo.gameHeat).
// It charges up to FULL_HEAT (the HUD's full bar); while it is full its reward is being given out.
public class SpecialEnergyManager
{
	public enum State
	{
		CHARGING,
		FULL,
	}

	public const int FULL_HEAT = 1000;

	public static readonly SpecialEnergyManager instance = new SpecialEnergyManager();

	public State GetCurState()
	{
		PlayerInfo player = GameStatics.instance.getLocalPlayer();
		return player != null && player.gameHeat >= FULL_HEAT ? State.FULL : State.CHARGING;
	}
}
