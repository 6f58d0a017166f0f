/*
 * Tests shooting, buying bullets, drops and the idle quit on the pusher screen. Each test boots a
 * fresh GameRun, with cell score 2000 and server 300 unless it passes others. It then feeds host
 * packets: 1020 for bullets, 1025 for drops, 1028 for a lent cannon and 1026 for boss states.
 * Shots counts the game's 1001 packets over the whole run, so a key or click needs frames before
 * the count is read.
 */
using System;
using System.Linq;
using Xunit;

// Shooting, buying bullets, the pullpar's drops and the idle quit, under the host (GameRun).
public class GameplayTests
{
	/// <summary>
	/// Sent polls the host first, so received holds every packet so far; the count is cumulative
	/// over the run.
	/// </summary>
	static int Shots(GameRun game)
	{
		game.Sent();
		return game.received.Count(p => p.mainCmd == 100 && p.subCmd == 1001);
	}

	/// <summary>
	/// 1020 sets chair 2, the local user Boot seats, to 300 bullets.
	/// </summary>
	const string Bullets300 = "send 1 2 u16:100 u16:1020 u16:2 i32:300";

	[Fact]
	public void SpaceAndTheMouseFireAndTheShotsReachTheHost()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// The daily drop window (a user's first arrival of the day) holds the mouse until it is closed.
			game.Do("click pullparDropWindow/btnConfirm", Bullets300, "frames 50", "key Space", "frames 5");
			Assert.Equal(1, Shots(game));
			// A shot leaves a pfCoin in the bullet container.
			Assert.Contains("/bulletContainer/pfCoin(Clone)", game.Do("frames 1"));
			// The press and release add at least one more shot.
			game.Do("mouse 500 300 down", "frames 10", "mouse 500 300 up", "frames 3");
			Assert.True(Shots(game) > 1);
		}
	}

	[Fact]
	public void OutOfBulletsOpensTheBuyWindowWhosePurchaseGoesToTheHost()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// With no bullets, Space opens the buy window instead of firing.
			Assert.Contains("/BuyBulletWindow/btnBuy100", game.Do("key Space", "frames 10"));
			// In the sent bytes, 64 00 00 00 is 100 little-endian, followed by price type 0.
			game.Do("click btnBuy100", "frames 5");
			// 100 bullets, paid in gold (price type 0).
			Assert.Contains("recv 100 1002 6400000000000000", game.Sent());
			string dump = game.Do("send 1 2 u16:100 u16:1020 u16:2 i32:100", "frames 50");
			// Digit sprites count from the ones, so digit 2 shows the 1 of 100.
			Assert.Contains("sprite=gameCoin (1)", dump.Split('\n').First(l => l.Contains("/gameCoin/gameCoin (2)")));
			game.Do("key Space", "frames 5");
			Assert.Equal(1, Shots(game));
		}
	}

	[Fact]
	public void TheTenRoomSellsOnlyWhatIsLeftOfItsDailyAllowance()
	{
		using (GameRun game = new GameRun())
		{
			// 1000 bullets a day, 800 bought today.
			game.Boot(10, 300, " i32:1000 i32:800");
			string dump = game.Do("click Image Button (buy coin)", "frames 10");
			Assert.Contains("label=\"当前可购买代币数量为200枚,每日刷新。", GameRun.Line(dump, "/IntroLab"));
			// The allowance is 1000 and 800 are already bought, leaving 200. So the 300 pack is
			// disabled while the 100 pack still sells.
			Assert.Contains("collider=off", GameRun.Line(dump, "/btnBuy300"));
			game.Do("click btnBuy100", "frames 5");
			Assert.Contains("recv 100 1002 6400000000000000", game.Sent());
		}
	}

	[Fact]
	public void SuperCannonTakesOverAndHandsBack()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// In 1025 the first byte is the entry count, and each entry carries an i32 kind and a
			// u32 amount. Kind 9 brings the super cannon, which replaces the launcher within 160
			// frames.
			string dump = game.Do(Bullets300, "frames 50", "send 1 2 u16:100 u16:1025 u8:1 u8:1 i32:9 u32:1 u8:0 u32:0", "frames 160");
			Assert.Contains("/pfSuperCannon(Clone)", dump);
			Assert.DoesNotContain("/bulletContainer/bulletLanucher", dump);
			// One Space fires the super cannon, and within 360 frames the usual launcher is back.
			dump = game.Do("key Space", "frames 360");
			Assert.DoesNotContain("/pfSuperCannon(Clone)", dump);
			Assert.Contains("/bulletContainer/bulletLanucher", dump);
		}
	}

	[Fact]
	public void LaserCannonLentByTheHostFiresOnSpaceAndHandsBack()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// 1028 with 2 lends the laser cannon directly, without a drop.
			string dump = game.Do(Bullets300, "frames 50", "send 1 2 u16:100 u16:1028 u8:2", "frames 100");
			Assert.Contains("/pfSuperLaserCannon(Clone)", dump);
			Assert.DoesNotContain("/bulletContainer/bulletLanucher", dump);
			// pfParticle5 appears after the Space press.
			Assert.Contains("/pfParticle5(Clone)", game.Do("key Space", "frames 60"));
			dump = game.Do("frames 200");
			Assert.DoesNotContain("/pfSuperLaserCannon(Clone)", dump);
			Assert.Contains("/bulletContainer/bulletLanucher", dump);
		}
	}

	[Fact]
	public void AutoAttackFiresByItself()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Kind 12 brings auto attack, which fires at least three shots in 120 frames with no
			// key pressed.
			string dump = game.Do(Bullets300, "frames 50", "send 1 2 u16:100 u16:1025 u8:1 u8:1 i32:12 u32:1 u8:0 u32:0", "frames 160");
			Assert.Contains("/autoAttackPanel/get_auto attack", dump);
			game.Do("frames 120");
			Assert.True(Shots(game) >= 3);
		}
	}

	[Fact]
	public void PullparDropHintsShowOneAtATime()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// 500 gold coins, then the barrier up.
			string dump = game.Do("send 1 2 u16:100 u16:1025 u8:2 u8:1 i32:0 u32:500 u8:0 u32:0 u8:1 i32:6 u32:1 u8:0 u32:0", "frames 160");
			// num2 is the hundreds digit, so pd5 is the 5 of 500; the barrier hint is held back
			// meanwhile.
			Assert.Contains("/centerPanel/GoldCoin/num2 sprite=pd5", dump);
			Assert.DoesNotContain("/BarrierUpPanel", dump);
			// The barrier hint shows only once the coin hint is done, 220 frames later.
			Assert.Contains("/hintPanel/BarrierUpPanel/tailgateUp", game.Do("frames 220"));
		}
	}

	[Fact]
	public void BossBannersFollowTheBossState()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// States: 0 appear, 1 intro, 3 die; 101 is the big lion.
			Assert.Contains("/bossAppDis/BgBossCome sprite=boss come in", game.Do("send 1 2 u16:100 u16:1026 u8:0 i32:101", "frames 30"));
			Assert.Contains("/bossIntro/lionboss sprite=lionboss", game.Do("send 1 2 u16:100 u16:1026 u8:1 i32:101", "frames 30"));
			Assert.Contains("/bossDie/lion sprite=beat lionboss", game.Do("send 1 2 u16:100 u16:1026 u8:3 i32:101", "frames 30"));
			// Within 200 frames of the die state, every boss banner has gone.
			Assert.DoesNotContain("/bossHintPanel/boss", game.Do("frames 200"));
			// A second banner counts from 4 again.
			Assert.Contains("/bossAppDis/bossHintFore sprite=4", game.Do("send 1 2 u16:100 u16:1026 u8:0 i32:101", "frames 20"));
		}
	}

	[Fact]
	public void IdleFor120SecondsThenTheCountdownQuits()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// 3700 idle frames bring the exit tip; 950 more and the Player has quit.
			Assert.Contains("exitTipPlane(Plane)", game.Do("frames 3700"));
			game.Do("frames 950");
			Assert.True(game.Exited);
		}
	}
}
