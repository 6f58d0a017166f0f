/*
 * Exercises the bet bookkeeping of ForestPartyData and the result storage of FpGameRetData with no
 * host or engine.
 */
using Xunit;

public class ForestPartyDataTests
{
	[Fact]
	public void ZeroBetsKeepsLastRoundOnlyWhenSomethingWasBet()
	{
		ForestPartyData data = new ForestPartyData();
		// SetBet takes the player's own bet and then the table total; GetBetAmount adds up only
		// the own bets, so it gives 300.
		data.SetBet(ForestPartyData.BetItem_E.Gpanda, 300, 900);
		Assert.Equal(300, data.GetBetAmount());

		data.ZeroBets();
		Assert.Equal(0, data.GetBetAmount());
		Assert.Equal(0, data.GetBetsTotal()[(int)ForestPartyData.BetItem_E.Gpanda]);
		// ZeroBets clears the current bets and totals but keeps the cleared bets as the last
		// round.
		Assert.Equal(300, data.GetLastBet(ForestPartyData.BetItem_E.Gpanda));

		// An empty round leaves the previous round's bets to repeat.
		data.ZeroBets();
		Assert.Equal(300, data.GetLastBet(ForestPartyData.BetItem_E.Gpanda));
	}

	[Fact]
	public void SetBetWithoutTotalKeepsTableTotal()
	{
		ForestPartyData data = new ForestPartyData();
		data.SetBet(ForestPartyData.BetItem_E.DeadHeat, 10, 50);
		// With no total given, the table total of 50 from the earlier call stays.
		data.SetBet(ForestPartyData.BetItem_E.DeadHeat, 20);
		Assert.Equal(20, data.GetBet(ForestPartyData.BetItem_E.DeadHeat));
		Assert.Equal(50, data.GetBetsTotal()[(int)ForestPartyData.BetItem_E.DeadHeat]);
		Assert.Equal(0, data.GetBet(ForestPartyData.BetItem_E.Cnt));
	}

	[Fact]
	public void ResultSetDataWritesMainSlotAndNotifies()
	{
		FpGameRetData ret = new FpGameRetData();
		// In the array form, slot 1 of the first array (3) is read back by GetLossRatio(1), and
		// slot 2 of the second array (7) by GetAniType(2).
		ret.SetData(0, new int[] { 2, 3, 4 }, new int[] { 5, 6, 7 }, new int[] { 1, 2, 3 }, 1);
		int notified = 0;
		// The callback is attached after the first SetData, so only the second call is counted.
		ret.onGameRetDataChanged = () => notified++;
		ret.SetData((int)FpGameRetData.FpResult_E.Jackpot, 40, 9, 2, (int)FpGameRetData.BookMakerState_E.Lost, 5000);

		Assert.Equal(1, notified);
		Assert.Equal(40, ret.LossRatio);
		Assert.Equal(3, ret.GetLossRatio(1));
		Assert.Equal(7, ret.GetAniType(2));
		Assert.Equal(5000, ret.Jackpot);
		Assert.Equal(3, ret.BookMakerState);
	}
}
