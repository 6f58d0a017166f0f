using UnityEngine;

/// <summary>
/// Lets a feature handle the game server's packets of the game group (MDM_GF_GAME), which the host relays inside
/// IPC_MAIN_SOCKET: the handler goes into the game processor of the running connection.
/// </summary>
public static class GameServerPackets
{
	// False (and logged) when there is no connection yet.
	public static bool setHandler(ushort subCmd, processIPCPackage handler)
	{
		GameConnectionBase connection = GameKernalObjects.remoteConnection as GameConnectionBase;
		IPCSocketProcessor socket = connection == null ? null
			: connection.getProcessor((ushort)RoomControlMessageType.SOCKET_MESSAGE) as IPCSocketProcessor;
		GameMessageProcessor game = socket == null ? null : socket.getSubProcessor(GlobalFrame.MDM_GF_GAME);
		if (game == null)
		{
			Debug.LogWarning("no game processor for server package " + GlobalFrame.MDM_GF_GAME + "/" + subCmd);
			return false;
		}
		game.setHandler(subCmd, handler);
		return true;
	}
}
