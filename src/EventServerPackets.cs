/// <summary>
/// The game server's packets for the smaller events under MDM_GF_GAME, handed to their windows: gem collecting and
/// fusion (QuickCollectingBehaviour_mono), the level-up gift pack (QuickLevelUp_mono), the daily sign-in
/// (HitFoxAndSignin_mono), the team event (SelectedHeadBehaviour_mono) and Weibo sharing. The code names only the
/// requests (1600 fusion, 1700 gift pack, 1218 sign-in claim, 1216 team, 50000/50001 Weibo, 1500 Weibo result); the
/// numbers of these answers are chosen here, beside them.
/// </summary>
public static class EventServerPackets
{
	// 3 x i32: the red, green and blue gems held.
	public const ushort SUB_S_QC_GEMS = 1601;
	// u8 colour (0 red, 1 green, 2 blue): a gem picked up.
	public const ushort SUB_S_QC_PICKUP = 1602;
	// i32 bonus, i32 kind (0 gold, 1 crystal): the fusion's reward.
	public const ushort SUB_S_QC_BONUS = 1603;
	// u8: 0 not enough K-coins, 1 bought, 2 bought with the verified users' extra.
	public const ushort SUB_S_GIFT_PACK_RESULT = 1701;
	// i32 days signed (bit i: day i), i32 today's index, i32 gifts taken (bits), u8 length and the gifts
	// ("type:amount" or "17:item:count", comma separated).
	public const ushort SUB_S_SIGNIN_INFO = 1219;
	// i32: the milestone gift (0-4) that was sent.
	public const ushort SUB_S_SIGNIN_GIFT = 1220;
	// i32 team chosen (0 none, 16 panda, 18 horse), i32 kills, u8 1 when the event is on.
	public const ushort SUB_S_TEAM_EVENT = 1217;
	// i32: the share's result (0 done, 1-5 failed, 10 authorize first).
	public const ushort SUB_S_WEIBO_RESULT = 50002;
	// Weibo.gainWeiboReward's and gainWeiboConfig's packets.
	public const ushort SUB_S_WEIBO_REWARD = 50003;
	public const ushort SUB_S_WEIBO_CONFIG = 50004;

	public static void register(GameMessageProcessor game)
	{
		game.setHandler(SUB_S_QC_GEMS, (main, sub, pkg) =>
		{
			int red = pkg.reader.ReadInt32(), green = pkg.reader.ReadInt32(), blue = pkg.reader.ReadInt32();
			GameKernalObjects.s_guiImplMgr.m_quickColWindow.PlayerQuickCollectingChanged(red, green, blue);
		});
		game.setHandler(SUB_S_QC_PICKUP, (main, sub, pkg) => GameKernalObjects.s_guiImplMgr.m_quickColWindow.ShowAddOneDid(pkg.reader.ReadByte()));
		game.setHandler(SUB_S_QC_BONUS, (main, sub, pkg) =>
		{
			int bonus = pkg.reader.ReadInt32();
			GameKernalObjects.s_guiImplMgr.m_quickColWindow.QuickCollectingBonus(bonus, pkg.reader.ReadInt32());
		});
		game.setHandler(SUB_S_GIFT_PACK_RESULT, (main, sub, pkg) => QuickLevelUp_mono.instance.completeTradeTip(pkg.reader.ReadByte()));
		game.setHandler(SUB_S_SIGNIN_INFO, (main, sub, pkg) =>
		{
			GameStatics statics = GameStatics.instance;
			statics.Datestate = pkg.reader.ReadInt32();
			statics.Todaynum = pkg.reader.ReadInt32();
			statics.giftnum = pkg.reader.ReadInt32();
			statics.propinfo = MemoryUtil.readString(pkg.reader, pkg.reader.ReadByte());
			GameKernalObjects.s_guiImplMgr.CreateSignInWindow();
		});
		game.setHandler(SUB_S_SIGNIN_GIFT, (main, sub, pkg) => GameKernalObjects.s_guiImplMgr.m_SignInWindow.createTipUI(pkg.reader.ReadInt32()));
		game.setHandler(SUB_S_TEAM_EVENT, (main, sub, pkg) =>
		{
			GameStatics.instance.SelectedHeadID = pkg.reader.ReadInt32();
			GameStatics.instance.Killnum = pkg.reader.ReadInt32();
			GameKernalObjects.s_guiImplMgr.m_SelectedHeadWindow.VsToggle = pkg.reader.ReadByte() == 1;
		});
		game.setHandler(SUB_S_WEIBO_RESULT, (main, sub, pkg) => Weibo.instance.onWeiboShareCompleted(pkg.reader.ReadInt32()));
		game.setHandler(SUB_S_WEIBO_REWARD, (main, sub, pkg) => Weibo.instance.gainWeiboReward(pkg));
		game.setHandler(SUB_S_WEIBO_CONFIG, (main, sub, pkg) => Weibo.instance.gainWeiboConfig(pkg));
	}
}
