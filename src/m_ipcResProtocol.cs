// Main command of the lottery requests: the game logic, 100.
public enum m_ipcResProtocol : ushort
{
	IPC_REQUEST_GAME = GlobalFrame.MDM_GF_GAME,
}
