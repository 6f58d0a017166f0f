/// <summary>
/// Game-server packets of the game group (MDM_GF_GAME); the features add their handlers here (init or setHandler).
/// The table's own state comes here too. No numbers or layouts for these answers are named in the code; the ones
/// below are chosen here, beside the requests (PlayerInfo.SUB_C_USER_SHOOT 1001, BulletBuyOperation.SUB_C_BUY_BULLET 1002).
/// </summary>
public class SocketGameProcessor : GameMessageProcessor
{
	// u16 chair, i32 bullets left (the answer to a purchase, and the count after the host has settled the shots).
	public const ushort SUB_S_BULLET_LEFT = 1020;
	// u64: the room's handsel (jackpot) total.
	public const ushort SUB_S_HANDSEL = 1022;
	// u16 chair, i32 game heat (the special energy; 1000 is a full bar).
	public const ushort SUB_S_GAME_HEAT = 1023;
	// u16 chair, i32 bullet type: the last shot a table mate fired.
	public const ushort SUB_S_LAST_BULLET = 1024;
	// u8 count, then per drop: u8 pullpar ring (1 = outer), i32 DropItemSubType, u32 count, u8 to the table (0/1),
	// u32 client item id: what the pullpar gives (the fields of the debug window's drop simulator).
	public const ushort SUB_S_PULLPAR_DROPS = 1025;
	// u8 BossHintManager.BossHint_E (appear, intro, leave, die), i32 MonsterType: a boss's state, for its banner.
	public const ushort SUB_S_BOSS_STATE = 1026;
	// 7 x i32: the local player's synthesis materials (green, blue, red, yellow stones; 10, 50, 100 card chips).
	public const ushort SUB_S_SYNTHE_ELEMENTS = 1027;
	// u8 Weapon_E: a weapon the host lends for a trial (the laser cannon); the weapon hands back by itself.
	public const ushort SUB_S_TRIAL_WEAPON = 1028;
	// 12 x (i32 type, i32 wheel kind, i32 amount), u8 the slot the spin lands on, u32 the win: the handsel (lucky wheel)
	// game, which the jackpot drop announces.
	public const ushort SUB_S_HANDSEL_GAME = 1029;

	public SocketGameProcessor(GameStatics gameStatics)
		: base(GlobalFrame.MDM_GF_GAME, gameStatics)
	{
	}

	protected override void init()
	{
		m_processTable.Add(SUB_S_BULLET_LEFT, processBulletLeft);
		m_processTable.Add(SUB_S_HANDSEL, processHandsel);
		m_processTable.Add(SUB_S_GAME_HEAT, processGameHeat);
		m_processTable.Add(SUB_S_LAST_BULLET, processLastBullet);
		m_processTable.Add(SUB_S_PULLPAR_DROPS, processPullparDrops);
		m_processTable.Add(SUB_S_BOSS_STATE, processBossState);
		m_processTable.Add(SUB_S_SYNTHE_ELEMENTS, processSyntheElements);
		m_processTable.Add(SUB_S_TRIAL_WEAPON, processTrialWeapon);
		m_processTable.Add(SUB_S_HANDSEL_GAME, processHandselGame);
		LotteryServerPackets.register(this);
		ColloctFlowerServerPackets.register(this);
		ForestPartyServerPackets.register(this);
		EventServerPackets.register(this);
	}

	private void processBulletLeft(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		ushort chair = pkg.reader.ReadUInt16();
		int bullets = pkg.reader.ReadInt32();
		PlayerInfo player = m_gameStatics.getPlayerInfo(chair);
		if (player != null)
		{
			player.bulletLeft = bullets;
		}
		m_gameStatics.invokePlayerInfoSubscribers(chair, GameInfoChangeTypeCode.PlayerBulletLeftChange, bullets);
	}

	private void processHandsel(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		m_gameStatics.handsel = pkg.reader.ReadUInt64();
		m_gameStatics.invokePlayerInfoSubscribers(m_gameStatics.mechairID, GameInfoChangeTypeCode.HandselChanged, m_gameStatics.handsel);
	}

	private void processGameHeat(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		ushort chair = pkg.reader.ReadUInt16();
		int heat = pkg.reader.ReadInt32();
		PlayerInfo player = m_gameStatics.getPlayerInfo(chair);
		if (player != null)
		{
			player.gameHeat = heat;
		}
		m_gameStatics.invokePlayerInfoSubscribers(chair, GameInfoChangeTypeCode.GameHeatChanged, heat);
	}

	private void processLastBullet(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		ushort chair = pkg.reader.ReadUInt16();
		int bullet = pkg.reader.ReadInt32();
		m_gameStatics.invokePlayerInfoSubscribers(chair, GameInfoChangeTypeCode.LastSyncBullet, bullet);
	}

	private void processPullparDrops(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		System.IO.BinaryReader r = pkg.reader;
		int count = r.ReadByte();
		System.Collections.Generic.List<PullparDropItem> drops = new System.Collections.Generic.List<PullparDropItem>();
		for (int i = 0; i < count; i++)
		{
			int layer = r.ReadByte();
			DropItemSubType subType = (DropItemSubType)r.ReadInt32();
			uint itemCount = r.ReadUInt32();
			bool toTable = r.ReadByte() != 0;
			PullparDropItem item = new PullparDropItem(layer, DropItemSource.DropItemSource_Pullpar, subType, 0, itemCount, toTable);
			item.clientItemId = r.ReadUInt32();
			drops.Add(item);
		}
		if (GameKernalObjects.s_pullpar != null)
		{
			GameKernalObjects.s_pullpar.StartPullpar(drops);
		}
	}

	private void processBossState(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		BossHintManager.BossHint_E state = (BossHintManager.BossHint_E)pkg.reader.ReadByte();
		MonsterType type = (MonsterType)pkg.reader.ReadInt32();
		if (GameKernalObjects.s_bossHintMgr != null)
		{
			GameKernalObjects.s_bossHintMgr.BossHint(state, type);
		}
	}

	private void processSyntheElements(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		System.IO.BinaryReader r = pkg.reader;
		int green = r.ReadInt32(), blue = r.ReadInt32(), red = r.ReadInt32(), yellow = r.ReadInt32();
		int chip10 = r.ReadInt32(), chip50 = r.ReadInt32(), chip100 = r.ReadInt32();
		PlayerInfo player = m_gameStatics.getLocalPlayer();
		if (player != null)
		{
			player.CurSyntheElementsData.SetSyntheElements(green, blue, red, yellow, chip10, chip50, chip100);
		}
	}

	private void processTrialWeapon(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		WeaponManager.ChangeWeapon((Weapon_E)pkg.reader.ReadByte());
	}

	private void processHandselGame(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		int[] cfg = new int[12 * 3];
		for (int i = 0; i < cfg.Length; i++)
		{
			cfg[i] = pkg.reader.ReadInt32();
		}
		int slot = pkg.reader.ReadByte();
		LoadHandselGame.instance.Load(cfg, slot, pkg.reader.ReadUInt32());
	}
}
