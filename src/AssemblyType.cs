// Main command of game-logic (business) requests: 100, as the literal requests use (MDM_GF_GAME).
public enum AssemblyType
{
	Bussiness = GlobalFrame.MDM_GF_GAME,
}
