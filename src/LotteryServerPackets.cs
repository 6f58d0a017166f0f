using System.Collections.Generic;

/// <summary>
/// The game server's lottery (scratch card) packets under MDM_GF_GAME, handed to the lottery's own readers and views.
/// The requests are 1074 (paid), 1075 (finished, m_ipcReqProtocol), 1077 (free) and 1078 (the May-Day card); no numbers
/// are named for the answers, so these are chosen here. Sub 41 is the command LotteryTickeData.readLottery51 names.
/// </summary>
public static class LotteryServerPackets
{
	// u8 the "51" card mark (0 no win, 1 win, 255 closed), u32 the money the card shows.
	public const ushort SUB_S_LOTTERY_51 = 41;
	// A ticket's result, as LotteryTickeData.readFromRewardData reads it.
	public const ushort SUB_S_LOTTERY_RESULT = 1079;
	// u8: 1 opens the lottery, 0 closes it.
	public const ushort SUB_S_LOTTERY_TOGGLE = 1080;
	// 7 x i32 the grades' bonuses (grades 1 to 7), u8 count and that many f32 multipliers, i32 free tickets.
	public const ushort SUB_S_LOTTERY_ODDS = 1081;
	// i32 bonus, i32 crystal (0: coins): the bonus flip panel.
	public const ushort SUB_S_LOTTERY_BONUS = 1082;
	// i32: free tickets added.
	public const ushort SUB_S_LOTTERY_FREE = 1083;

	public static void register(GameMessageProcessor game)
	{
		game.setHandler(SUB_S_LOTTERY_51, onLottery51);
		game.setHandler(SUB_S_LOTTERY_RESULT, onResult);
		game.setHandler(SUB_S_LOTTERY_TOGGLE, onToggle);
		game.setHandler(SUB_S_LOTTERY_ODDS, onOdds);
		game.setHandler(SUB_S_LOTTERY_BONUS, onBonus);
		game.setHandler(SUB_S_LOTTERY_FREE, onFree);
	}

	private static void onLottery51(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		LotteryTickeData.instance.readLottery51(pkg);
		if (LotteryTicketActivity_mono.instance != null)
		{
			LotteryTicketActivity_mono.instance.totalMoney = pkg.reader.ReadUInt32();
			LotteryTicketActivity_mono.instance.createLt51Surface();
		}
	}

	private static void onResult(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		LotteryTickeData.instance.readFromRewardData(pkg);
		if (LotteryTicketResult_mono.instance != null)
		{
			LotteryTicketResult_mono.instance.createLotteryScrapeArea();
		}
	}

	private static void onToggle(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		int toggle = pkg.reader.ReadByte();
		if (LotteryTicketBehaviour_mono.instance != null)
		{
			LotteryTicketBehaviour_mono.instance.getLotteryToggle(toggle);
		}
	}

	private static void onOdds(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		Dictionary<int, int> bonusGrade = new Dictionary<int, int>();
		for (int grade = 1; grade <= 7; grade++)
		{
			bonusGrade[grade] = pkg.reader.ReadInt32();
		}
		List<float> factors = new List<float>();
		for (int i = pkg.reader.ReadByte(); i > 0; i--)
		{
			factors.Add(pkg.reader.ReadSingle());
		}
		int freeNums = pkg.reader.ReadInt32();
		if (LotteryTicketBehaviour_mono.instance != null)
		{
			LotteryTicketBehaviour_mono.instance.createScrollDetail(bonusGrade, new Dictionary<int, List<int>>(), factors, freeNums);
		}
	}

	private static void onBonus(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		int bonus = pkg.reader.ReadInt32();
		int isCrystal = pkg.reader.ReadInt32();
		if (LotteryTicketBehaviour_mono.instance != null)
		{
			LotteryTicketBehaviour_mono.instance.lotteryAgainLink(bonus, isCrystal);
		}
	}

	private static void onFree(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		int free = pkg.reader.ReadInt32();
		if (LotteryTicketBehaviour_mono.instance != null)
		{
			LotteryTicketBehaviour_mono.instance.addSurplusTimes(free);
		}
	}
}
