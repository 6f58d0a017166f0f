// Host message ids: CONFIG is a main command (IPC_MAIN_CONFIG); GAME_INIT_RES_LOADED is a sub of
// GameMessageGrpID.VIEW_GAME (new: 0xfffe, beside IPC_SUB_UNITY_INITIALIZED 0xffff).
public static class GameMessageID
{
	public const ushort CONFIG = GlobalFrame.IPC_MAIN_CONFIG;
	public const ushort GAME_INIT_RES_LOADED = 0xfffe;
}
