using System;
using System.Collections.Generic;
using Xunit;

// The game's connection (GameConnectionImpl and its processors) against the host stand-in's side, on the default channels.
public class HostConnectionTests : IDisposable
{
	readonly HostSide m_host = new HostSide();
	readonly GameConnectionImpl m_game = new GameConnectionImpl();
	readonly List<GameInfoChangeTypeCode> m_events = new List<GameInfoChangeTypeCode>();
	readonly Recorder m_recorder;

	class Recorder : IGameInfoSubscriber
	{
		public List<GameInfoChangeTypeCode> codes;
		/// <summary>
		/// Writes into the list the test class owns, so m_events records the notifications in the
		/// order they arrived.
		/// </summary>
		public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null) { codes.Add(typCode); }
	}

	public HostConnectionTests()
	{
		Assert.True(m_host.Start());
		m_game.initialize();
		// The test runner's own command line is not the host's eight arguments: take the default channels.
		m_game.setConnectionParam(GameConnectionBase.defaultConnectionParam(false));
		Assert.True(m_game.startConnection());
		m_recorder = new Recorder { codes = m_events };
		// Subscribing only after the connection has started means that only events raised by
		// pumped packets are recorded.
		GameStatics.instance.addGameInfoSubscriber(m_recorder);
	}

	public void Dispose()
	{
		GameStatics.instance.removeGameInfoSubscriber(m_recorder);
		// 7001 is the user id carried by Come; leaving it registered would leave a player in the
		// singleton for the next test.
		GameStatics.instance.playerLeave(7001);
		m_game.close();
		m_host.Dispose();
	}

	void Pump()
	{
		// Each round lets the host read and write once and then lets the game handle what arrived;
		// twenty rounds give a packet room to cross both ways.
		for (int i = 0; i < 20; i++)
		{
			m_host.Poll();
			m_game.update();
		}
	}

	/// <summary>
	/// Reads as user 7001 on chair 2, which is the chair getPlayerInfo(2) is asked for later; the
	/// nickname is the one asserted on the player record.
	/// </summary>
	const string Come = "send 3 1 u32:7001 u16:2 u16:0 str32:player7001 str32:小明 i32:5000 i32:30 f64:1.5";

	[Fact]
	public void ReadyPackageReachesHost()
	{
		m_game.sendRemotePackage(new IPCPackageWritter(GlobalFrame.IPC_UNITY_TRANSFER, GlobalFrame.IPC_SUB_UNITY_INITIALIZED));
		// A single update flushes the queued package, and the host receives exactly one.
		m_game.update();
		List<IPCPackageReader> got = m_host.Poll();
		Assert.Single(got);
		Assert.Equal("recv 65535 65535", HostCommands.Format(got[0]));
	}

	[Fact]
	public void UserComeScoreAndExpReachPlayerInfoAndSubscribers()
	{
		// The LevelConstraint singleton is set up with no documents before any packet is pumped.
		LevelConstraint.instance.initliaze(null, null);
		m_host.Send(Come);
		Pump();
		m_host.Send("send 3 3 u32:7001 u32:0 i32:6200 i32:31 f64:2");
		Pump();
		m_host.Send("send 3 9 u16:2 u16:0 u32:450");
		Pump();

		PlayerInfo player = GameStatics.instance.getPlayerInfo(2);
		Assert.Equal("小明", player.userData.szNickName);
		Assert.Equal(6200, player.userData.lGoldCoin);
		Assert.Equal(31, player.userData.lCrystal);
		Assert.Equal(450, player.gameExp);
		// One event per packet, in the order the three packets were pumped.
		Assert.Equal(new[] { GameInfoChangeTypeCode.PlayerCome, GameInfoChangeTypeCode.PlayerScoreChanged, GameInfoChangeTypeCode.GameExpChanged }, m_events);
	}

	[Fact]
	public void UnknownCommandIsDroppedAndPumpGoesOn()
	{
		// An unknown main command and an unknown sub-command on main 3 are both dropped without an
		// event, and the Come queued after them is still handled.
		m_host.Send("send 77 5 u32:1");
		m_host.Send("send 3 42 u32:1");
		m_host.Send(Come);
		Pump();
		Assert.Equal(new[] { GameInfoChangeTypeCode.PlayerCome }, m_events);
	}

	[Fact]
	public void AlipaySignInfoIsStoredAsSent()
	{
		m_host.Send(Come);
		Pump();
		// Makes chair 2, filled by Come, the local player that getLocalPlayer returns.
		GameStatics.instance.mechairID = 2;
		m_host.Send("send 1 2 u16:99 u16:2 u8:1 str64:SN20130501 utf864:2088alice");
		Pump();
		PlayerInfo local = GameStatics.instance.getLocalPlayer();
		Assert.True(local.aliPayInfo.bSigned);
		// StartsWith is used because the value comes from a fixed 64-byte field, and nothing after
		// the text is checked.
		Assert.StartsWith("SN20130501", local.aliPayInfo.signNo);
		Assert.StartsWith("2088alice", local.aliPayInfo.alipayUserID);

		// The same packet with the flag byte 0 clears bSigned, and the PlayerInfo fetched earlier
		// sees the change.
		m_host.Send("send 1 2 u16:99 u16:2 u8:0 str64:SN20130501 utf864:2088alice");
		Pump();
		Assert.False(local.aliPayInfo.bSigned);
	}
}
