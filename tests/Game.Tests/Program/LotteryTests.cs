/*
 * Tests the scratch-card lottery and the activity strip. Each test boots a GameRun, opens the
 * lottery with Open and sets experience with Level3. Gold is set with 3/3 packets when a test
 * needs it. The tests then check refusals, the 1074 ticket request, the 1079 result drawn on the
 * ticket and the 1075 finish report. Count tallies sent packets of one sub-command over the whole
 * run. The history test starts a JsonServer before GameRun, so the records host is mapped to it
 * when the Player starts.
 */
using System;
using System.Linq;
using Xunit;

// The lottery (scratch card) and the activity strip under the host (GameRun); the lottery's server packets are
// LotteryServerPackets' (100/41, 1079-1083).
public class LotteryTests
{
	/// <summary>
	/// 1080 with 1 opens the lottery; with 0 it closes it, as the maintenance test sends.
	/// </summary>
	const string Open = "send 1 2 u16:100 u16:1080 u8:1";
	/// <summary>
	/// Experience 450 for chair 2, which the HUD shows as level 3.
	/// </summary>
	const string Level3 = "send 3 9 u16:2 u16:0 u32:450";
	// Grade 3 (small), factor 2, 5000 coins, 3 equal heads: the tiger (3) among the six shown.
	const string Result = "send 1 2 u16:100 u16:1079 u8:3 f32:2 u8:0 u32:5000 u8:3 u8:3 u8:3 u8:1 u8:3 u8:2 u8:3 u8:4";

	/// <summary>
	/// Sent polls first, so received is current. The tally is cumulative, which is why the
	/// ten-ticket test expects 2.
	/// </summary>
	static int Count(GameRun game, int sub)
	{
		game.Sent();
		return game.received.Count(p => p.mainCmd == 100 && p.subCmd == sub);
	}

	[Fact]
	public void HostOpensTheLotteryAndASingleTicketIsScratched()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Before Open the lottery is closed, so the button brings the maintenance sprite.
			Assert.Contains("/maintain sprite=maintain", game.Do("click oneScrapeBtn", "frames 5"));
			// Level 1: refused.
			Assert.Contains("/tipGrade sprite=tipGrade", game.Do(Open, "frames 100", "click oneScrapeBtn", "frames 5"));
			// Level 3 with less than 300,000 gold: refused.
			string dump = game.Do(Level3, "send 3 3 u32:7001 u32:0 i32:1000 i32:30 f64:1.5", "frames 100", "click oneScrapeBtn", "frames 5");
			Assert.Contains("/tipNoCoin2 sprite=tipNoCoin2", dump);
			// Neither refusal sends a ticket request.
			Assert.Equal(0, Count(game, 1074));

			// 500000 gold clears the 300,000 check, so exactly one 1074 goes out.
			game.Do("send 3 3 u32:7001 u32:0 i32:500000 i32:30 f64:1.5", "frames 100", "click oneScrapeBtn", "frames 5");
			Assert.Equal(1, Count(game, 1074));
			dump = game.Do(Result, "frames 150");
			Assert.Contains("/lotteryTicketScrapeArea/tiger sprite=tiger", dump);
			Assert.Contains("/lotteryTicketScrapeArea/Label label=\"X2\"", dump);
			// 5000 x 2 on the result panel.
			Assert.Contains("/LotteryResult(panel)/Number(panel)/b1 sprite=b1", dump);
			// The single ticket finishes itself after the result and reports 1075 once.
			Assert.Equal(1, Count(game, 1075));
			// 200 frames later the single button is back to its btnone2 look.
			Assert.Contains("/oneScrapeBtn button=btnone2", game.Do("frames 200"));
		}
	}

	[Fact]
	public void ManualTicketIsFinishedByItsCountdown()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Dragging the cover starts a manual ticket, which asks 1074 just as a click does.
			game.Do(Open, Level3, "frames 5", "drag wihteMask(Control) 5 5", "frames 5");
			Assert.Equal(1, Count(game, 1074));
			// 230 frames after the result, 3 s are left; when the countdown ends the ticket is
			// finished and the result shown.
			Assert.Contains("/surplusSecond(tip) label=\"3s\"", game.Do(Result, "frames 230"));
			Assert.Contains("/LotteryResult(panel)/BB", game.Do("frames 200"));
			Assert.Equal(1, Count(game, 1075));
		}
	}

	[Fact]
	public void ManualTicketIsFinishedByScratchingItsCover()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// The pointer sits at 850,80, inside the card, when the drag presses the button.
			game.Do(Open, Level3, "frames 5", "mouse 850 80", "drag wihteMask(Control) 1 1", "frames 5");
			game.Do(Result, "frames 5");
			// The button stays down while the pointer crosses the card (x 840-1096, y 70-326 on the screen), 18 pixels a step.
			for (int y = 80; y < 134; y += 18)
				for (int x = 850; x < 1090; x += 18)
					game.Do("mouse " + x + " " + y, "frames 1");
			// The loops cross rows y 80, 98 and 116, each over 14 columns from x 850 to 1084. That
			// scratches enough cover that the release reports 1075.
			game.Do("mouse 1000 200 up", "frames 5");
			Assert.Equal(1, Count(game, 1075));
			Assert.Contains("/LotteryResult(panel)/BB", game.Do("frames 5"));
		}
	}

	[Fact]
	public void TenTicketsAreAskedOneAfterAnother()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Ten tickets are asked one at a time: the second 1074 goes out only after the first
			// result and its 1075.
			game.Do(Open, Level3, "frames 5", "click tenScrapeBtn", "frames 5");
			Assert.Equal(1, Count(game, 1074));
			game.Do(Result, "frames 200");
			Assert.Equal(2, Count(game, 1074));
			Assert.Equal(1, Count(game, 1075));
		}
	}

	[Fact]
	public void HostClosingTheLotteryBetweenTicketsBringsMaintenance()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			game.Do(Open, Level3, "frames 100");
			// After the host closes it, the right-side button brings maintenance and no ticket is
			// asked.
			Assert.Contains("/maintain sprite=maintain", game.Do("send 1 2 u16:100 u16:1080 u8:0", "frames 200", "click ibtnRightSideBtn", "frames 5"));
			Assert.Equal(0, Count(game, 1074));
		}
	}

	[Fact]
	public void OddsAndFreeTicketsComeFromTheHostAndAFreeTicketIsAsked()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// 1081's last field, 3, is shown as the free-ticket count.
			string dump = game.Do(Open, Level3, "send 1 2 u16:100 u16:1081 i32:2 i32:3 i32:4 i32:5 i32:10 i32:50 i32:100 u8:2 f32:1.5 f32:2 i32:3",
				"frames 5");
			Assert.Contains("/freeScrapeNum label=\"3\"", dump);
			// After 1083 with 2, the count reads 5, up from 3.
			Assert.Contains("/freeScrapeNum label=\"5\"", game.Do("send 1 2 u16:100 u16:1083 i32:2", "frames 2"));
			game.Do("click freeScrapeBtn", "frames 5");
			// A free ticket is asked with 1077, not 1074.
			Assert.Equal(1, Count(game, 1077));
		}
	}

	[Fact]
	public void BestPrizeAndTheBonusFlip()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			game.Do(Open, Level3, "frames 5", "click oneScrapeBtn", "frames 5");
			// Grade 7 with 100000 coins marks the best prize; 1082 then brings the declare panel.
			string dump = game.Do("send 1 2 u16:100 u16:1079 u8:7 f32:1 u8:0 u32:100000 u8:6 u8:3 u8:3 u8:3 u8:3 u8:3 u8:3 u8:3", "frames 150");
			Assert.Contains("/LotteryResult(panel)/best sprite=best", dump);
			Assert.Contains("/LotteryDeclare(panel)/lostline(sprite)", game.Do("send 1 2 u16:100 u16:1082 i32:800 i32:0", "frames 5"));
		}
	}

	[Fact]
	public void NewPlayerGuideUnlocksOnTheKeyAndScratchesADemoTicket()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Experience 50 with the lottery open starts the new-player guide behind its shade.
			Assert.Contains("/lotteryGuide(plane)/shade", game.Do(Open, "send 3 9 u16:2 u16:0 u32:50", "frames 5"));
			// Clicking the shade brings the first tip.
			Assert.Contains("/lotteryGuide(plane)/tip0", game.Do("click shade", "frames 40"));
			Assert.Contains("/lotteryGuide(plane)/btnComplete", game.Do("frames 420"));
			// The demo ticket is reported finished, but none was asked for.
			Assert.Equal(0, Count(game, 1074));
			Assert.Equal(1, Count(game, 1075));
		}
	}

	[Fact]
	public void HistoryIsReadFromTheRecordsAddress()
	{
		using (JsonServer server = new JsonServer(18000, "{\"ScratchCardDetail\":[[\"2026-12-01\",\"小明\",\"10元充值卡\",\"1\",\"401\"]]}"))
		{
			// GameRun passes the mapping as UNITY_WWW_MAP, sending the records host to the
			// JsonServer's port.
			using (GameRun game = new GameRun("www.coinpusher-records.example=http://127.0.0.1:" + server.port))
			{
				game.Boot();
				string dump = game.Do("click btnSurprise(btn)", "frames 30");
				// The records come over the network, in real time.
				for (int i = 0; i < 50 && !dump.Contains("10元充值卡"); i++)
					dump = game.Do("frames 10");
				// The server answers one request, so its single record fills page 1/1.
				Assert.Contains("label=\"10元充值卡\"", dump);
				Assert.Contains("/pageLabel(label) label=\"1/1\"", dump);
				// asked keeps the path and query the game requested.
				Assert.EndsWith("/CoinPusherScratchCardRecord.aspx", server.asked);
			}
		}
	}

	[Fact]
	public void MayDayCardIsPickedAndSettled()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Sub-command 41 with 1 and 500 shows the May Day cards.
			Assert.Contains("/51Plane2/lt51CardBtn1", game.Do("send 1 2 u16:100 u16:41 u8:1 u32:500", "frames 30"));
			// Picking a card and letting it settle sends 1078; f4 01 00 00 is 500 little-endian.
			game.Do("click lt51CardBtn1", "frames 60", "click lt51Card01", "frames 90");
			// The money the card shows, 500.
			Assert.Contains("recv 100 1078 f4010000", game.Sent());
		}
	}

	[Fact]
	public void ActivityStripAndWindow()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// The strip's button flips its arrow to left; the list's button opens the window on
			// one click and closes it on the next.
			Assert.Contains("/rightPanel/direction sprite=left", game.Do("click rightPanel/activityBtn", "frames 20"));
			Assert.Contains("/activityWindow/btnCheck", game.Do("click btnListPanel/activityBtn", "frames 20"));
			Assert.DoesNotContain("/activityWindow/btnCheck", game.Do("click btnListPanel/activityBtn", "frames 20"));
		}
	}
}
