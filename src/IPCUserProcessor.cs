using UnityEngine;

/// <summary>
/// IPC_MAIN_USER from the host: users coming to the table, their status (leaving), score and experience.
/// </summary>
public class IPCUserProcessor : GameMessageProcessor
{
	// cbUserStatus of a user who has left the table (new: no status value is named in the code).
	public const byte US_NULL = 0;

	public IPCUserProcessor(GameStatics gameStatics)
		: base(GlobalFrame.IPC_MAIN_USER, gameStatics)
	{
	}

	protected override void init()
	{
		m_processTable.Add(GlobalFrame.IPC_SUB_USER_COME, processUserCome);
		m_processTable.Add(GlobalFrame.IPC_SUB_USER_STATUS, processUserStatus);
		m_processTable.Add(GlobalFrame.IPC_SUB_USER_SCORE, processUserScore);
		m_processTable.Add(GlobalFrame.IPC_SUB_UPDATE_EXP, processUpdateExp);
	}

	// The user of the room's server info is the local player: its chair becomes mechairID before PlayerCome is raised.
	private void processUserCome(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalDef.tagUserData userData = new GlobalDef.tagUserData();
		userData.readFrom(pkg);
		Debug.Log("user come " + userData);
		GlobalFrame.IPC_GF_ServerInfo info = m_gameStatics.serverInfo;
		if (info != null && info.dwUserID == userData.dwUserID)
		{
			m_gameStatics.mechairID = userData.wChairID;
		}
		m_gameStatics.playerCome(userData);
	}

	private void processUserStatus(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.IPC_UserStatus status = new GlobalFrame.IPC_UserStatus();
		status.readFrom(pkg);
		PlayerInfo player = m_gameStatics.getPlayerByUserID(status.dwUserID);
		if (player == null)
		{
			Debug.LogWarning("status of unknown user " + status.dwUserID);
			return;
		}
		if (status.cbUserStatus == US_NULL)
		{
			m_gameStatics.playerLeave(status.dwUserID);
			return;
		}
		m_gameStatics.invokePlayerInfoSubscribers(player.userData.wChairID, GameInfoChangeTypeCode.PlayerStatusChanged, status);
	}

	// The player's data takes the new score; the subscribers get the tagUserScore, which is what they read.
	private void processUserScore(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.IPC_UserScore score = new GlobalFrame.IPC_UserScore();
		score.readFrom(pkg);
		PlayerInfo player = m_gameStatics.getPlayerByUserID(score.dwUserID);
		if (player == null)
		{
			Debug.LogWarning("score of unknown user " + score);
			return;
		}
		player.userData.lGoldCoin = score.UserScore.lGoldCoin;
		player.userData.lCrystal = score.UserScore.lCrystal;
		player.userData.dbKCoin = score.UserScore.dKCoin;
		m_gameStatics.invokePlayerInfoSubscribers(player.userData.wChairID, GameInfoChangeTypeCode.PlayerScoreChanged, score.UserScore);
	}

	// The value the packet carries is the experience (the subscribers read GameExpChanged's param as exp). LevelUp follows a
	// higher level than the last report's; the first report only sets the level.
	private void processUpdateExp(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.IPC_UpdateUserExp exp = new GlobalFrame.IPC_UpdateUserExp();
		exp.readFrom(pkg);
		PlayerInfo player = m_gameStatics.getPlayerInfo(exp.wChairID);
		if (player == null)
		{
			Debug.LogWarning("exp of an empty chair " + exp);
			return;
		}
		uint oldLevel = player.gameLevel;
		player.gameExp = (int)exp.dwGameLevel;
		int level = LevelConstraint.instance.getLevelByExp(player.gameExp);
		player.gameLevel = (uint)level;
		m_gameStatics.invokePlayerInfoSubscribers(exp.wChairID, GameInfoChangeTypeCode.GameExpChanged, player.gameExp);
		if (oldLevel > 0 && level > oldLevel)
		{
			m_gameStatics.invokePlayerInfoSubscribers(exp.wChairID, GameInfoChangeTypeCode.LevelUp, level);
		}
	}
}
