using System;
using System.Linq;
using Xunit;

// The main window under the host (GameRun): the HUD from the host's messages and the toolbar's buttons.
public class MainWindowTests
{
	[Fact]
	public void HudFollowsTheHostsMessages()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// The local player's coming asks for the Alipay sign info.
			Assert.Contains("recv 99 1", game.Sent());
			string dump = game.Do("send 3 3 u32:7001 u32:0 i32:520000 i32:35 f64:2", "send 3 9 u16:2 u16:0 u32:450",
				"send 1 2 u16:100 u16:1022 u64:123456", "send 1 2 u16:100 u16:1020 u16:2 i32:300",
				"send 3 1 u32:7002 u16:0 u16:1 str32:p7002 str32:小红 i32:1000 i32:1 f64:0",
				"send 1 2 u16:100 u16:1020 u16:0 i32:77", "frames 50");
			Assert.Contains("label=\"[ECDF90]+20000\"", GameRun.Line(dump, "/localPlayerInfo/AddGoldCoin"));
			Assert.Contains("label=\"3\"", GameRun.Line(dump, "/localPlayerInfo/playerLevel"));
			// Digit sprite 0 is the ones digit.
			Assert.Contains("sprite=handsel (6)", GameRun.Line(dump, "/handsel/handsel (0)"));
			Assert.Contains("sprite=handsel (1)", GameRun.Line(dump, "/handsel/handsel (5)"));
			Assert.Contains("sprite=gameCoin (3)", GameRun.Line(dump, "/gameCoin/gameCoin (2)"));
			Assert.Contains("label=\"小红\"", GameRun.Line(dump, "/tablePlayerPanelWrapper_0/content/lbName"));
			Assert.Contains("label=\"77\"", GameRun.Line(dump, "/tablePlayerPanelWrapper_0/content/lbBullet"));

			dump = game.Do("send 3 2 u32:7002 u16:0 u8:0", "frames 30");
			Assert.Equal("", GameRun.Line(dump, "/tablePlayerPanelWrapper_0/content/lbName"));
		}
	}

	[Fact]
	public void ToolbarButtonsOpenTheirWindows()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Built at the first show: the costs of the room's cell score (2000 x 100 x 1.02).
			Assert.Contains("/coinItem1_lbCost label=\"消耗 204000 金币\"", game.Do("click Image Button (buy coin)", "frames 10"));
			Assert.Contains("/CornucopiaWindow/syntheBtn", game.Do("click Image Button (compose)", "frames 10"));
			Assert.Contains("/OptionsWindow/title label=\"游戏设置\"", game.Do("click Image Button (setting)", "frames 10"));
			Assert.Contains("/HelpWindow/lbPage label=\"1/4\"", game.Do("click Image Button (help)", "frames 10"));
			Assert.Contains("/RankingFunction/lbLoading", game.Do("click Image Button (Ranking)", "frames 10"));
			Assert.Contains("OpenURL: http://", game.Do("click Image Button (rankings)", "frames 2"));
			Assert.Contains("/viewTwo/GameKCoin label=\"[ffff00]当前拥有K币：1.5\"", game.Do("click Image Button (recharge)", "frames 10"));
		}
	}

	[Fact]
	public void SystemMessagesGoToTheMarqueeTheMessageBoxAndCloseTheGame()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			string dump = game.Do("send 1 2 u16:101 u16:300 u16:4 u16:9 str9:今晚维护", "frames 5");
			Assert.Contains("/topPanel/notice label=\"今晚维护\"", dump);
			dump = game.Do("send 1 2 u16:101 u16:300 u16:2 u16:9 str9:欢迎光临", "frames 5");
			Assert.Contains("/lbMainContent label=\"欢迎光临\"", dump);
			Assert.Equal("", GameRun.Line(game.Do("click messageBoxBtnOK", "frames 30"), "/lbMainContent"));
			// Closing the game waits for the box's OK.
			game.Do("send 1 2 u16:101 u16:300 u16:4098 u16:5 str5:停服", "frames 5");
			Assert.False(game.Exited);
			game.Do("click messageBoxBtnOK", "frames 5");
			Assert.True(game.Exited);
		}
	}

	[Fact]
	public void BalanceAsksTheHostThenShowsTheResultUntilClosed()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			game.Do("click Image Button (balance)", "frames 2", "click Image Button (balance)", "frames 2");
			Assert.Single(game.received, p => p.mainCmd == 100 && p.subCmd == 1067);
			string dump = game.Do("send 1 2 u16:100 u16:1068 i32:300 i32:600000", "frames 30");
			Assert.Contains("label=\"结算代币: 300 枚\"", GameRun.Line(dump, "/lbBullet"));
			dump = game.Do("click confirmBtn", "frames 30");
			Assert.Equal("", GameRun.Line(dump, "/lbBullet"));
		}
	}

	[Fact]
	public void ChatSendsATypedLineAndShowsTheHostsChat()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// The chat button blinks for 15 s after the start, taking clicks only every other half second.
			game.Do("frames 460", "click Image Button (chat)", "frames 5", "type 你好外挂", "frames 1", "key Return", "frames 3");
			IPCPackageReader chat = game.received.Single(p => p.mainCmd == 100 && p.subCmd == 1012);
			// A word of the word list goes out masked, a star a character: 你好**.
			Assert.Contains("c4e3bac32a2a00", HostCommands.Format(chat));
			string dump = game.Do("send 1 2 u16:101 u16:200 i32:0 str32:小红 str256:大家好", "frames 5");
			Assert.Contains("大家好", GameRun.Line(dump, "/chatTextArea/lbChatArea"));
		}
	}
}
