/// <summary>
/// The game server's Collect Flower packets under MDM_GF_GAME, handed to ColloctFlowerData's readers. The claim request
/// is 1400 (ColloctFlowerData.requestCFReward); no numbers are named for these, so they are chosen here.
/// </summary>
public static class ColloctFlowerServerPackets
{
	// The activity's data (ColloctFlowerData.initColloctFlower); the window must have been opened once.
	public const ushort SUB_S_CF_INIT = 1401;
	// A reward (gainCFReward), shown as tips; a stamp also goes into the album.
	public const ushort SUB_S_CF_REWARD = 1402;
	// A task's progress (gainCFTeskProcessing).
	public const ushort SUB_S_CF_PROGRESS = 1403;
	// The stage rewards (gainCF2SReward, gainCFFront2SReward, gainCFTheEndReward).
	public const ushort SUB_S_CF_2S_REWARD = 1404;
	public const ushort SUB_S_CF_FRONT_2S_REWARD = 1405;
	public const ushort SUB_S_CF_END_REWARD = 1406;

	public static void register(GameMessageProcessor game)
	{
		game.setHandler(SUB_S_CF_INIT, (main, sub, pkg) => ColloctFlowerData.instance.initColloctFlower(pkg));
		game.setHandler(SUB_S_CF_REWARD, (main, sub, pkg) => ColloctFlowerData.instance.gainCFReward(pkg));
		game.setHandler(SUB_S_CF_PROGRESS, (main, sub, pkg) => ColloctFlowerData.instance.gainCFTeskProcessing(pkg));
		game.setHandler(SUB_S_CF_2S_REWARD, (main, sub, pkg) => ColloctFlowerData.instance.gainCF2SReward(pkg));
		game.setHandler(SUB_S_CF_FRONT_2S_REWARD, (main, sub, pkg) => ColloctFlowerData.instance.gainCFFront2SReward(pkg));
		game.setHandler(SUB_S_CF_END_REWARD, (main, sub, pkg) => ColloctFlowerData.instance.gainCFTheEndReward(pkg));
	}
}
