/*
 * Drives the Forest Party through GameRun. Enter boots with cell score 2000 in server 7429, clicks
 * into the party and gives 60 frames. Each test then feeds the Time20, Round and Result packets
 * and checks the Player's dump and what the game has sent. The tests give hundreds of frames
 * between Round and Result so that betting has closed before a result comes. Every test disposes
 * its GameRun, which ends the host and stops a Player that stays.
 */
using System;
using System.Linq;
using Xunit;

// The Forest Party under the host (GameRun), in a room of server 7429 (the code enables the party there); its server
// packets are ForestPartyServerPackets' (100/1300-1303).
public class ForestPartyTests
{
	// Slot i: animal i % 4 + 1, colour (i / 4) % 3 + 1; the odds of the 15 items are 5 to 19.
	const string Round = "send 1 2 u16:100 u16:1300 u8:1 u8:2 u8:3 u8:4 u8:1 u8:2 u8:3 u8:4 u8:1 u8:2 u8:3 u8:4 u8:1 u8:2 u8:3 u8:4 u8:1 u8:2 u8:3 u8:4 u8:1 u8:2 u8:3 u8:4 u8:1 u8:1 u8:1 u8:1 u8:2 u8:2 u8:2 u8:2 u8:3 u8:3 u8:3 u8:3 u8:1 u8:1 u8:1 u8:1 u8:2 u8:2 u8:2 u8:2 u8:3 u8:3 u8:3 u8:3 i32:5 i32:6 i32:7 i32:8 i32:9 i32:10 i32:11 i32:12 i32:13 i32:14 i32:15 i32:16 i32:17 i32:18 i32:19";
	/// <summary>
	/// Sub-command 1303 carrying 20, sent before each Round in the tests.
	/// </summary>
	const string Time20 = "send 1 2 u16:100 u16:1303 i32:20";

	/// <summary>
	/// Returns a run already inside the party; the caller owns it and must dispose it.
	/// </summary>
	static GameRun Enter()
	{
		GameRun game = new GameRun();
		game.Boot(2000, 7429);
		game.Do("click FpEnterBtn", "frames 60");
		return game;
	}

	/// <summary>
	/// Builds a 1302 packet: type, bms, a zero, the win, then the fixed numbers 5 1 1, 6 2 1, 7 3
	/// 2. For example, Result(0, 1, 50000) gives the X5 ratio, the zText sprite and the 50000 win
	/// that the round test checks.
	/// </summary>
	static string Result(int type, int bms, int win)
	{
		return "send 1 2 u16:100 u16:1302 i32:" + type + " i32:" + bms + " i32:0 i32:" + win
			+ " i32:5 i32:1 i32:1 i32:6 i32:2 i32:1 i32:7 i32:3 i32:2";
	}

	[Fact]
	public void EnteringBuildsTheSceneAndAsksForTheTime()
	{
		using (GameRun game = Enter())
		{
			string dump = game.Do("frames 1");
			Assert.Contains("/ForestPartyScene/monsterContainer/AnimalUnderModel0", dump);
			Assert.Contains("/forestPartyPanel/bottomPanel/betPanel/otherBetPanel2", dump);
			// Entering alone sends 100/1306, before any time packet comes.
			Assert.Contains("recv 100 1306", game.Sent());
		}
	}

	[Fact]
	public void ARoundTakesABetSpinsAndShowsTheWin()
	{
		using (GameRun game = Enter())
		{
			string dump = game.Do(Time20, Round, "frames 30");
			Assert.Contains("/betItemPanel0/lbRatio label=\"X5\"", dump);
			// In the sent bytes, the first four are the item (0) and 10 27 00 00 is 10000 read
			// little-endian.
			dump = game.Do("click betItemPanel0/betBtn", "frames 5");
			// Item 0 (red lion), one chip of 10000.
			Assert.Contains("recv 100 1307 0000000010270000", game.Sent());
			Assert.Contains("/betItemPanel0/lbBet label=\"10000\"", dump);
			// Betting closes with the countdown.
			Assert.Contains("/betItemPanel0/betBtn button=betBtn1 collider=off", game.Do("frames 600"));
			// The 600 frames before this let betting close; 600 more play the spin before the dump
			// is read.
			game.Do(Result(0, 1, 50000), "frames 600");
			dump = game.Do("frames 300");
			// X5 is the first of Round's odds.
			Assert.Contains("/GameRetPanel/panel/lossRatioLab label=\"X5\"", dump);
			Assert.Contains("/GameRetPanel/zhxPanel/BmsType sprite=zText", dump);
			// The win, 50000, in digit sprites from the ones digit (num4) up.
			Assert.Contains("/GameRetPanel/num4 sprite=get5", dump);
			Assert.Contains("/historyResultPanel/retItemPanel/AniHead sprite=smallLion", dump);
		}
	}

	[Fact]
	public void ABetWithoutTheGoldShowsAToastThatFades()
	{
		using (GameRun game = Enter())
		{
			// The 3/3 packet drops the user's gold to 5000, below the 10000 chip, so the click is
			// refused and no 1307 goes out.
			game.Do(Time20, Round, "send 3 3 u32:7001 u32:0 i32:5000 i32:30 f64:1.5", "frames 30");
			Assert.Contains("gui \"金币不足,无法下注\"", game.Do("click betItemPanel0/betBtn", "frames 2"));
			Assert.DoesNotContain("recv 100 1307", game.Sent());
			// 1.5 s still, then 1 s of fading.
			Assert.Contains("gui \"金币不足,无法下注\"", game.Do("frames 40"));
			Assert.DoesNotContain("金币不足", game.Do("frames 50"));
		}
	}

	[Fact]
	public void SpecialResultsBringTheirEvents()
	{
		using (GameRun game = Enter())
		{
			// The three-spin: its light, then three results in the column.
			game.Do(Time20, Round, "frames 700");
			string dump = game.Do(Result(2, 2, 90000), "frames 600");
			Assert.Contains("/pfTafLight(Clone)", dump);
			Assert.Contains("/tafPanels/panel/AniHead sprite=smallLion", dump);
			// These frames let the three spins end before the next Round.
			game.Do("frames 1800");
			// The colourful lotus.
			game.Do(Round, "frames 700");
			// Result type 3 with a win of 0 brings the lotus effect within 100 frames.
			Assert.Contains("/Ene_lht(Clone)", game.Do(Result(3, 2, 0), "frames 100"));
		}
	}

	[Fact]
	public void CaptureAllBringsTheThreeStones()
	{
		using (GameRun game = Enter())
		{
			game.Do(Time20, Round, "frames 700");
			// Type 4 with bms 3 brings all three stones within 180 frames.
			string dump = game.Do(Result(4, 3, 0), "frames 180");
			Assert.Contains("/pfRedStone(Clone)", dump);
			Assert.Contains("/pfGreenStone(Clone)", dump);
			Assert.Contains("/pfYellowStone(Clone)", dump);
		}
	}

	[Fact]
	public void HelpAndLeavingWithTheBackButton()
	{
		using (GameRun game = Enter())
		{
			Assert.Contains("/helpParentPanel/playIntroPanel/baseRulePanel/playIntro", game.Do("click helpParentPanel/helpBtn", "frames 10"));
			// btnClose only shuts the help, so the pusher's roulette is not yet shown.
			Assert.DoesNotContain("/pfPullpar2000(Clone)/zombieRoulette", game.Do("click btnClose", "frames 5"));
			// backToCpBtn leaves the party, and the pfPullpar2000 scene is back within 30 frames.
			Assert.Contains("/pfPullpar2000(Clone)/zombieRoulette", game.Do("click backToCpBtn", "frames 30"));
		}
	}

	[Fact]
	public void IdleFor300SecondsInThePartyQuitsTheGame()
	{
		using (GameRun game = Enter())
		{
			// Enter's 60 frames plus these 9100 stay under the idle limit; the next 1900 pass it.
			// Exited waits up to 3 s for the process to end.
			game.Do("frames 9100");
			Assert.False(game.Exited);
			game.Do("frames 1900");
			Assert.True(game.Exited);
		}
	}
}
