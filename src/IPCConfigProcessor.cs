/*
 * Takes the host's room info, stores it and its chair as the local player's on the shared game
 * statics, then tells that chair's subscribers that it changed.
 */
using UnityEngine;

/// <summary>
/// IPC_MAIN_CONFIG from the host: the room (IPC_GF_ServerInfo), whose chair is the local player's.
/// </summary>
public class IPCConfigProcessor : GameMessageProcessor
{
	public IPCConfigProcessor(GameStatics gameStatics)
		: base(GlobalFrame.IPC_MAIN_CONFIG, gameStatics)
	{
	}

	protected override void init()
	{
		m_processTable.Add(GlobalFrame.IPC_SUB_SERVER_INFO, processServerInfo);
	}

	private void processServerInfo(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.IPC_GF_ServerInfo info = new GlobalFrame.IPC_GF_ServerInfo();
		info.readFrom(pkg);
		Debug.Log(info.ToString());
		m_gameStatics.serverInfo = info;
		m_gameStatics.mechairID = info.wChairID;
		// Raised only after both fields are set, so subscribers read the new info and chair.
		m_gameStatics.invokePlayerInfoSubscribers(m_gameStatics.mechairID, GameInfoChangeTypeCode.GameServerInfoChanged, info);
	}
}
