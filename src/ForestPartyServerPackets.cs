/// <summary>
/// The game server's Forest Party packets under MDM_GF_GAME, handed to ForestPartyData and its FpGameRetData. The
/// requests are 1306 (time sync, ForestPartyManager) and FpBetPanel.SUB_C_FP_BET; no numbers are named for these, so
/// they are chosen here.
/// </summary>
public static class ForestPartyServerPackets
{
	// A round starts: 24 x u8 animal (1-8) and 24 x u8 colour (1-3) of the slots, then 15 x i32 odds (BetItem_E order).
	public const ushort SUB_S_FP_ROUND = 1300;
	// 15 x i32: the table's bets on each item.
	public const ushort SUB_S_FP_BETS_TOTAL = 1301;
	// The result: i32 type (FpResult_E), i32 banker state (1-3), i32 jackpot, i32 the player's win, then three
	// (i32 odds, i32 animal, i32 colour); only the three-spin uses the second and third.
	public const ushort SUB_S_FP_RESULT = 1302;
	// The answer to the time sync: i32 seconds of betting left in the round under way.
	public const ushort SUB_S_FP_TIME = 1303;

	public static void register(GameMessageProcessor game)
	{
		game.setHandler(SUB_S_FP_ROUND, onRound);
		game.setHandler(SUB_S_FP_BETS_TOTAL, onBetsTotal);
		game.setHandler(SUB_S_FP_RESULT, onResult);
		game.setHandler(SUB_S_FP_TIME, (main, sub, pkg) => ForestPartyManager.instance.m_data.GameDelay = pkg.reader.ReadInt32());
	}

	private static int[] readArray(IPCPackageReader pkg, int count, bool bytes)
	{
		int[] array = new int[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = bytes ? pkg.reader.ReadByte() : pkg.reader.ReadInt32();
		}
		return array;
	}

	private static void onRound(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		ForestPartyData data = ForestPartyManager.instance.m_data;
		data.SetAnimalsTypeArray(readArray(pkg, ForestPartyData.Animal_Max, true));
		int[] colors = readArray(pkg, ForestPartyData.Animal_Max, true);
		data.SetLossRatioArray(readArray(pkg, (int)ForestPartyData.BetItem_E.Cnt, false));
		// The colours last: they are what starts the round (the bet panel then zeroes the bets).
		data.SetColorsArray(colors);
	}

	private static void onBetsTotal(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		ForestPartyData data = ForestPartyManager.instance.m_data;
		int[] totals = readArray(pkg, (int)ForestPartyData.BetItem_E.Cnt, false);
		for (int i = 0; i < totals.Length; i++)
		{
			data.SetBetsTotal((ForestPartyData.BetItem_E)i, totals[i]);
		}
	}

	private static void onResult(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		FpGameRetData ret = ForestPartyManager.instance.m_data.gameRetData;
		int type = pkg.reader.ReadInt32();
		int bms = pkg.reader.ReadInt32();
		int jackpot = pkg.reader.ReadInt32();
		ret.fpBonus = pkg.reader.ReadInt32();
		int[] odds = new int[3], animals = new int[3], colors = new int[3];
		for (int i = 0; i < 3; i++)
		{
			odds[i] = pkg.reader.ReadInt32();
			animals[i] = pkg.reader.ReadInt32();
			colors[i] = pkg.reader.ReadInt32();
		}
		if (type == (int)FpGameRetData.FpResult_E.ThreeAutoFire)
		{
			ret.SetData(type, odds, animals, colors, bms);
		}
		else
		{
			ret.SetData(type, odds[0], animals[0], colors[0], bms, jackpot);
		}
	}
}
