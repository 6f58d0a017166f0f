using System.Collections.Generic;

// The game's state as the host reports it: the room, the players by chair, and the subscribers told of each change.
// The host-message processors apply each message here and then call invokePlayerInfoSubscribers.
public class GameStatics
{
	public static readonly GameStatics instance = new GameStatics();

	// Room (IPC_MAIN_CONFIG / IPC_SUB_SERVER_INFO); mechairID is the local player's chair, -1 until known.
	public GlobalFrame.IPC_GF_ServerInfo serverInfo;
	public int mechairID = -1;
	public int cellScore;
	public ulong handsel;
	public int bulletMinType = 1;
	public bool sceneRecieved;
	public bool gameInitFinsh;

	// Daily bullet allowance of the buy window, and its auto-buy switch.
	public int NotiveBulletMax;
	public int CurNotiveBullet { get; set; }
	public bool localAutoBuy;

	// Sign-in activity and animal-VS team.
	public int Datestate;
	public int Todaynum;
	public int giftnum;
	public string propinfo;
	public int SelectedHeadID { get; set; }
	public int Killnum { get; set; }

	public int DEBUG_temLaunched, DEBUG_coinLaunched, DEBUG_coinReturned, DEBUG_coinDestroyed, DEBUG_getGoldCoinTotal;
	public int DEBUG_flyPigTime, DEBUG_flyPigCoin, DEBUG_betIn, DEBUG_betOut, DEBUG_bulletLeft, DEBUG_bulletOnTable;

	private readonly Dictionary<int, PlayerInfo> m_players = new Dictionary<int, PlayerInfo>();
	private readonly List<IGameInfoSubscriber> m_subscribers = new List<IGameInfoSubscriber>();

	public PlayerInfo getPlayerInfo(int chairID)
	{
		PlayerInfo player;
		m_players.TryGetValue(chairID, out player);
		return player;
	}

	public PlayerInfo getLocalPlayer()
	{
		return getPlayerInfo(mechairID);
	}

	public PlayerInfo getPlayerByUserID(uint userID)
	{
		foreach (PlayerInfo player in m_players.Values)
		{
			if (player.userData.dwUserID == userID)
			{
				return player;
			}
		}
		return null;
	}

	// A user sits down at userData.wChairID (IPC_SUB_USER_COME): that chair's player takes the data and PlayerCome is raised.
	public PlayerInfo playerCome(GlobalDef.tagUserData userData)
	{
		int chair = userData.wChairID;
		PlayerInfo player = getPlayerInfo(chair);
		if (player == null)
		{
			player = new PlayerInfo();
			m_players[chair] = player;
		}
		player.userData = userData;
		player.valid = true;
		invokePlayerInfoSubscribers(chair, GameInfoChangeTypeCode.PlayerCome, userData);
		return player;
	}

	// A user leaves: PlayerLeave is raised while the chair still holds the player, then the chair is emptied.
	public void playerLeave(uint userID)
	{
		PlayerInfo player = getPlayerByUserID(userID);
		if (player == null)
		{
			return;
		}
		int chair = player.userData.wChairID;
		invokePlayerInfoSubscribers(chair, GameInfoChangeTypeCode.PlayerLeave, player.userData);
		player.valid = false;
		m_players.Remove(chair);
	}

	public void addGameInfoSubscriber(IGameInfoSubscriber subscriber)
	{
		if (!m_subscribers.Contains(subscriber))
		{
			m_subscribers.Add(subscriber);
		}
	}

	public void removeGameInfoSubscriber(IGameInfoSubscriber subscriber)
	{
		m_subscribers.Remove(subscriber);
	}

	// Tells every subscriber; a copy is walked, since subscribers (un)subscribe inside the callback.
	public void invokePlayerInfoSubscribers(int chairID, GameInfoChangeTypeCode code, object param = null)
	{
		foreach (IGameInfoSubscriber subscriber in m_subscribers.ToArray())
		{
			subscriber.gameInfoChanged(chairID, code, param);
		}
	}
}
