// Host message groups (main commands): VIEW_GAME is what the game view tells the host (IPC_UNITY_TRANSFER).
public static class GameMessageGrpID
{
	public const ushort VIEW_GAME = GlobalFrame.IPC_UNITY_TRANSFER;
}
