using System;
using Xunit;

// Drop hints, the buy-coin and special-attack tips, the first-game guide and the debug window's drop simulator, under the
// host (GameRun).
public class HintsAndTipsTests
{
	[Fact]
	public void BuyCoinWithBulletsLeftAsksFirstAndBalanceDuringASuperCannonIsRefused()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			string dump = game.Do("send 1 2 u16:100 u16:1020 u16:2 i32:300", "frames 50", "click Image Button (buy coin)", "frames 10");
			Assert.Contains("/BuyCoinTipsPanel/buyCoinTips label=\"是否花费游戏币购买子弹？\"", dump);
			Assert.DoesNotContain("/BuyBulletWindow/btnBuy100", dump);
			Assert.Contains("/BuyBulletWindow/btnBuy100", game.Do("click BuyCoinTipsPanel/btnBuy", "frames 10"));

			dump = game.Do("send 1 2 u16:100 u16:1025 u8:1 u8:1 i32:9 u32:1 u8:0 u32:0", "frames 160", "click Image Button (balance)", "frames 10");
			Assert.Contains("/bottomPanel/finishSpeAttack sprite=finishSpeAttack", dump);
			Assert.DoesNotContain("recv 100 1067", game.Sent());
		}
	}

	[Fact]
	public void FirstGameGuidePointsAtBuyingThenAtFiringAndEndsWithTheFirstShot()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// No experience: the player's first game.
			Assert.Contains("/guidePanel/bg sprite=guide regional", game.Do("send 3 9 u16:2 u16:0 u32:0", "frames 30"));
			// Out of bullets the guide prompts instead of opening the buy window.
			string dump = game.Do("key Space", "frames 10");
			Assert.Contains("/bottomPanel/clickMe sprite=please click me", dump);
			Assert.DoesNotContain("/BuyBulletWindow/btnBuy100", dump);
			dump = game.Do("click Image Button (buy coin)", "frames 10", "click btnBuy100", "frames 10");
			Assert.Contains("/guidePanel/guideArrow", dump);
			Assert.DoesNotContain("/clickMe", dump);
			Assert.DoesNotContain("/mainGamePanel/playGuide", game.Do("send 1 2 u16:100 u16:1020 u16:2 i32:100", "frames 50", "key Space", "frames 60"));
		}
	}

	[Fact]
	public void DropHintsOfOtherKindsAndTheDebugDropSimulator()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// Push all, a random box (kind 18, a gold one), then 3 card chips of 10 (client item 201).
			string dump = game.Do("send 1 2 u16:100 u16:1025 u8:3 u8:1 i32:5 u32:1 u8:0 u32:0 u8:1 i32:18 u32:1 u8:0 u32:0 u8:1 i32:17 u32:3 u8:0 u32:201", "frames 200");
			Assert.Contains("/pushAllPanel/pushAllPanel2/get_push", dump);
			for (int i = 0; i < 30 && !dump.Contains("/otherSgHint/bgPanel/get_goldbox"); i++)
				dump = game.Do("frames 30");
			Assert.Contains("/otherSgHint/bgPanel/get_goldbox", dump);
			Assert.DoesNotContain("/pushAllPanel/", dump);
			for (int i = 0; i < 30 && !dump.Contains("/cardChipHintPanel/showPanel/num0"); i++)
				dump = game.Do("frames 30");
			Assert.Contains("/cardChipHintPanel/showPanel/num0 sprite=pd3", dump);
			// The simulator's defaults: one gold coin from the outer ring.
			dump = game.Do("frames 300", "gui Drop!", "frames 160");
			Assert.Contains("/centerPanel/GoldCoin/num0 sprite=pd1", dump);
		}
	}
}
