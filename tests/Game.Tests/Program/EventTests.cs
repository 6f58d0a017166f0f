using System;
using Xunit;

// The smaller events under the host (GameRun); their server packets are EventServerPackets'.
public class EventTests
{
	[Fact]
	public void GemsAreCountedFusedAndRewardedAndTheRankingIsRead()
	{
		// A local JSON server on port 19000 answers every request with this ranking; GameRun maps
		// the host name the game asks for to it, and server.asked keeps what was requested.
		using (JsonServer server = new JsonServer(19000, "{\"Rank\":[[\"2026-12-01 10:00:00\",\"小明\",\"60\"]]}"))
		{
			using (GameRun game = new GameRun("www.rankings.example=http://127.0.0.1:" + server.port))
			{
				game.Boot();
				// Both packets go in before any frame runs; the counts in 1601 feed the green
				// label read below.
				string dump = game.Do("send 1 2 u16:100 u16:1601 i32:3 i32:4 i32:5", "send 1 2 u16:100 u16:1602 u8:1", "frames 60");
				Assert.Contains("label=\"4/9\"", GameRun.Line(dump, "/quickColBgPanel/greenDidLab"));
				Assert.Contains("/btn3Panel/btn3", dump);
				game.Do("click btn3", "frames 5");
				// Clicking btn3 sends command 1600 with the byte 03.
				Assert.Contains("recv 100 1600 03", game.Sent());
				dump = game.Do("send 1 2 u16:100 u16:1603 i32:600 i32:0", "frames 60");
				Assert.Contains("sprite=6", GameRun.Line(dump, "/showBonus/scaleTextPanel/num2"));
				Assert.Contains("/showBonus/scaleTextPanel/goldCoin", dump);

				dump = game.Do("click rankBtn", "frames 30");
				// The ranking arrives by an asynchronous fetch, so frames are run ten at a time,
				// at most thirty times, until the first name shows.
				for (int i = 0; i < 30 && !dump.Contains("name0 label=\"小明\""); i++)
					dump = game.Do("frames 10");
				Assert.Contains("label=\"小明\"", GameRun.Line(dump, "/qcRankingPanel/rankScrollPanel/name0"));
				// The query the game sent carried the server id 300.
				Assert.Contains("serverID=300", server.asked);
			}
		}
	}

	[Fact]
	public void LevelUpPackIsAskedAndTheHostsAnswersShown()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// 100 K-coins: the pack (49) can be bought.
			string dump = game.Do("send 3 3 u32:7001 u32:0 i32:500000 i32:30 f64:100", "frames 3", "click Image Button (recharge)", "frames 10");
			Assert.Contains("label=\"[ffff00]当前拥有K币：100\"", GameRun.Line(dump, "/viewTwo/GameKCoin"));
			dump = game.Do("click buyGiftBagBtn1", "frames 5");
			Assert.Contains("recv 100 1700", game.Sent());
			// After the click the buy button's collider is off, so the button takes no further
			// clicks.
			Assert.Contains("collider=off", GameRun.Line(dump, "/viewTwo/buyGiftBagBtn1"));
			dump = game.Do("send 1 2 u16:100 u16:1701 u8:0", "frames 10");
			// Answer 0 gives the not-enough-K-coins tip, and answer 1 below gives the
			// completed-trade tip.
			Assert.Contains("label=\"[ffff00]您当前拥有K币不足!\"", GameRun.Line(dump, "/completeTradeTipPlane/gainWorth"));
			dump = game.Do("send 1 2 u16:100 u16:1701 u8:1", "frames 10");
			Assert.Contains("/completeTradeTipPlane/completeTradeTip", dump);
		}
	}

	[Fact]
	public void LuckyWheelSpinsToTheHostsSlotShowsTheWinAndEnds()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Twelve slots of 10000 gold each but the fourth, 30% of the jackpot in crystal; the spin lands there for 40000.
			string wheel = "send 1 2 u16:100 u16:1029";
			for (int i = 0; i < 12; i++)
				wheel += i == 3 ? " i32:1 i32:1 i32:30" : " i32:0 i32:0 i32:10000";
			// The trailing u8:3 is the slot the spin lands on, the fourth, which is why panel 3
			// gets the red background and, after the spin, the jackpot mark.
			string dump = game.Do(wheel + " u8:3 u32:40000", "frames 3");
			Assert.Contains("sprite=redBg", GameRun.Line(dump, "/handselAnimPanel/animalPanel3/handselType"));
			Assert.DoesNotContain("/getJackpot", dump);
			dump = game.Do("click Image Button (startBtn)", "frames 250");
			Assert.Contains("/handselAnimPanel/animalPanel3/getJackpot", dump);
			Assert.Contains("sprite=get4", GameRun.Line(dump, "/handselPanel/centerPanel/num4"));
			Assert.Contains("/handselPanel/centerPanel/lottery", dump);
			// 300 more frames after the win, the handsel panel is gone.
			Assert.DoesNotContain("/handselPanel", game.Do("frames 300"));
		}
	}

	[Fact]
	public void DailySignInShowsTheCalendarAndTheClaimedGift()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Days 0-4 signed, today is day 5, no gift taken; the 3-day gift is 5000 gold.
			string dump = game.Do("send 1 2 u16:100 u16:1219 i32:31 i32:5 i32:0 u8:39 str39:0:5000,1:20,1:30,17:101:3,0:100000", "frames 5");
			Assert.Contains("label=\"签到\\nday5\"", GameRun.Line(dump, "/signinlabel/signinlabel_label"));
			dump = game.Do("click signinlabel", "frames 10");
			Assert.Contains("label=\"05\"", GameRun.Line(dump, "/activitypanel/totalDaylabel"));
			game.Do("click btn3", "frames 5");
			// The claim goes out as command 1218 with a four-byte zero.
			Assert.Contains("recv 100 1218 00000000", game.Sent());
			// Another gift hovered before the host's answer: the pop-up still names the claimed one.
			game.Do("hover btn7", "frames 2");
			dump = game.Do("send 1 2 u16:100 u16:1220 i32:0", "frames 5");
			Assert.Contains("label=\"5000金币\\n提示:已发送到账\"", GameRun.Line(dump, "/popuppanel/popuplabel"));
		}
	}

	[Fact]
	public void TeamEventOpensItselfWhenTheHostTurnsItOn()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// The team event waits while the daily drop window (a user's first arrival of the day) holds the mouse.
			Assert.DoesNotContain("/SelectedHeadPanel(panel)/btnPanda", game.Do("click pullparDropWindow/btnConfirm", "frames 30"));
			// 1217 turns the event on with a kill count of 7; 260 frames give the window time to
			// open by itself.
			string dump = game.Do("send 1 2 u16:100 u16:1217 i32:0 i32:7 u8:1", "frames 260");
			Assert.Contains("/SelectedHeadWindow/SelectedHeadPanel(panel)/btnPanda", dump);
			// Picking the horse's team: the entry button shows the kills.
			dump = game.Do("click btnHorse", "frames 5", "click wSureHorseBtn1", "frames 5");
			// The 7 from the 1217 packet shows on the entry button for the chosen horse team.
			Assert.Contains("label=\"[ffff00]7\"", GameRun.Line(dump, "/horsehead1/Label"));
		}
	}

	[Fact]
	public void WeiboShareIsSentAndItsResultAndRewardShown()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			Assert.Contains("/weiboShareWindow/tencentBtn1", game.Do("click weiboBtn", "frames 30"));
			// The share reads weibo.png from StreamingAssets under the test root, so the file must
			// exist there.
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(GameRun.Root, "Assets", "StreamingAssets", "weibo.png")));
			game.Do("click tencentBtn1", "frames 5");
			// Tencent (0), send (1), then the caption.
			Assert.Contains("recv 100 50001 0000000001000000", game.Sent());
			// Result 0 gives the success tip, and the game then sends 1500 with 02.
			string dump = game.Do("send 1 2 u16:100 u16:50002 i32:0", "frames 10");
			Assert.Contains("成功分享到腾讯微博", GameRun.Line(dump, "/weiboTipP/weiboTipL"));
			Assert.Contains("recv 100 1500 02", game.Sent());
			// Reward items are id:count pairs in a 12-byte string: 1:500 is shown as 500 gold and
			// 101:2 as two green pearls.
			dump = game.Do("send 1 2 u16:100 u16:50003 u8:3 u8:1 u8:2 u8:12 str12:1:500,101:2 u8:1 u8:0 u8:0 u8:0 u8:0 u8:0 u8:0 u8:0 u8:0", "frames 10");
			Assert.Contains("label=\"[ffff00]获得金币:500\"", dump);
			Assert.Contains("label=\"[ffff00]获得绿宝珠:2个\"", dump);
		}
	}
}
