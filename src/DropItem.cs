using UnityEngine;

// One item that a monster or the pullpar drops for the local player, as the host decided it.
// Item types (rawType, the uint that the item pictures, names and synthesis materials use): 0..16 are the plain kinds of
// DropItemSubType (GoldCoin 0 ... BeforeClientItem 16); above 16 a type is a client item id of the ClientItems config.
// Names of the plain kinds are i18n strings: gold coin, crystal and K-coin are strings 1, 2, 3 (as the HUD uses them);
// the other kinds are string 200 + type (new ids).
public class DropItem
{
	public const uint ITEM_NAME_STRING_BASE = 200;

	public DropItemSource source;
	public DropItemSubType subType;
	// A value that some kinds need: the box type (Random_Box_Type) of a random box (DropItemSubType_Unknown).
	public int param;
	// How many; K-coins are counted in hundredths (see realCount).
	public uint count;
	// True when the item lands on the pusher table and is won only when it falls off it (TabledDropItemBehaviour).
	public bool toTable;
	// The client item of a DropItemSubType_ClientItem drop.
	public uint clientItemId;

	private static ItemGetAnimation s_itemGetAnimation;

	public DropItem(DropItemSource source, DropItemSubType subType, int param, uint count, bool toTable)
	{
		this.source = source;
		this.subType = subType;
		this.param = param;
		this.count = count;
		this.toTable = toTable;
	}

	public uint rawType
	{
		get { return isPlainKind(subType) ? (uint)subType : clientItemId; }
	}

	// The amount as the player's totals count it: K-coins (doubles in the player's data) in whole coins, the rest as is.
	public double realCount
	{
		get { return subType == DropItemSubType.DropItemSubType_KCoin ? count / 100.0 : count; }
	}

	public string nameWithCount
	{
		get
		{
			string name = getItemName(rawType);
			if (subType == DropItemSubType.DropItemSubType_KCoin)
			{
				return string.Format("{0:0.00}{1}", realCount, name);
			}
			if (subType == DropItemSubType.DropItemSubType_ClientItem && count <= 1)
			{
				return name;
			}
			return string.Format("{0}{1}", count, name);
		}
	}

	public static string getItemName(uint type)
	{
		if (type > (uint)DropItemSubType.DropItemSubType_BeforeClientItem)
		{
			return ClientItemsManager.GetClientItemName((int)type);
		}
		uint id = type <= (uint)DropItemSubType.DropItemSubType_KCoin ? type + 1 : ITEM_NAME_STRING_BASE + type;
		return I18NReposite.instance.getResString(id);
	}

	// The file name of the item's picture in the platform's inventory folder (PlatformInventoryIcon).
	public static string getItemIconName(uint type)
	{
		switch ((DropItemSubType)type)
		{
			case DropItemSubType.DropItemSubType_GoldCoin: return ResourcePathBuilder.InventoryIcon_GoldCoin;
			case DropItemSubType.DropItemSubType_Crystal: return ResourcePathBuilder.InventoryIcon_Crystal;
			case DropItemSubType.DropItemSubType_KCoin: return ResourcePathBuilder.InventoryIcon_KCoin;
			case DropItemSubType.DropItemSubType_GameCoins: return ResourcePathBuilder.InventoryIcon_GameCoin;
			case DropItemSubType.DropItemSubType_Exp: return ResourcePathBuilder.InventoryIcon_GameExp;
		}
		if (type > (uint)DropItemSubType.DropItemSubType_BeforeClientItem)
		{
			return ResourcePathBuilder.getInventoryItemFullName(type);
		}
		// Power-ups: "<kind>.png.lk", e.g. ClearPush.png.lk.
		return ResourcePathBuilder.getImgFullName(((DropItemSubType)type).ToString().Replace("DropItemSubType_", ""));
	}

	// Null for a plain kind or an id that the ClientItems config lacks.
	public static ClientItem getClientItem(uint type)
	{
		if (type <= (uint)DropItemSubType.DropItemSubType_BeforeClientItem)
		{
			return null;
		}
		return ClientItemsManager.GetClientItem((int)type);
	}

	private static bool isPlainKind(DropItemSubType type)
	{
		return type >= DropItemSubType.DropItemSubType_GoldCoin && type <= DropItemSubType.DropItemSubType_BeforeClientItem;
	}

	// The drop takes effect on the table and shows on the HUD. The host keeps the player's totals: nothing is credited here.
	// The weapons show their own hints. The double and auto attacks are the normal weapon's (SetDoubleAttack for the
	// seconds named, StartAutoRun for the shots named).
	public void takeEffect()
	{
		SmallGameHintMgr hints = GameKernalObjects.s_smallGameHintsMgr;
		switch (subType)
		{
			case DropItemSubType.DropItemSubType_ClearPush:
				if (GameKernalObjects.s_pusherStrike != null)
				{
					GameKernalObjects.s_pusherStrike.AddClearPushCmd();
				}
				playHint(hints, PusherStrikeBehaviour_mono.CLEAR_PUSH_TIME, 0);
				break;
			case DropItemSubType.DropItemSubType_BarrierUp:
				GameObject barrier = GameObject.Find(SideBarrierBehaviour_mono.OBJECT_NAME);
				if (barrier != null)
				{
					barrier.GetComponent<SideBarrierBehaviour_mono>().startMove(SideBarrierBehaviour_mono.UP_TIME);
				}
				playHint(hints, SideBarrierBehaviour_mono.UP_TIME, 0);
				break;
			case DropItemSubType.DropItemSubType_SuperCannon:
				WeaponManager.ChangeWeapon(Weapon_E.SUPER_CANNON);
				break;
			case DropItemSubType.DropItemSubType_DoubleAttack_5:
			case DropItemSubType.DropItemSubType_DoubleAttack_10:
			case DropItemSubType.DropItemSubType_AutoAttack_10:
			case DropItemSubType.DropItemSubType_AutoAttack_30:
				NormalWeapon normal = WeaponManager.GetNormalWeapon();
				if (normal == null)
				{
					break;
				}
				if (subType == DropItemSubType.DropItemSubType_DoubleAttack_5 || subType == DropItemSubType.DropItemSubType_DoubleAttack_10)
				{
					normal.SetDoubleAttack(subType == DropItemSubType.DropItemSubType_DoubleAttack_5 ? 5f : 10f);
				}
				else
				{
					normal.StartAutoRun(subType == DropItemSubType.DropItemSubType_AutoAttack_10 ? 10 : 30);
				}
				break;
			case DropItemSubType.DropItemSubType_GoldCoin:
			case DropItemSubType.DropItemSubType_Crystal:
			case DropItemSubType.DropItemSubType_GameCoins:
				playHint(hints, 0f, (int)count);
				break;
			case DropItemSubType.DropItemSubType_PullparNextLayer:
				// The hint has pictures for leaving the outer and the middle ring only.
				if (Pullpar.s_curLayer == PullarLayer_E.OutLayer || Pullpar.s_curLayer == PullarLayer_E.MidLayer)
				{
					playHint(hints, 0f, 0);
				}
				break;
			case DropItemSubType.DropItemSubType_PullparLastLayer:
			case DropItemSubType.DropItemSubType_FlyCoin:
			case DropItemSubType.DropItemSubType_Jackpot:
				playHint(hints, 0f, 0);
				break;
			case DropItemSubType.DropItemSubType_Unknown:
				playHint(hints, 0f, param);
				break;
			case DropItemSubType.DropItemSubType_ClientItem:
				if (clientItemId == (uint)CardChipType.CHIP_GREEN || clientItemId == (uint)CardChipType.CHIP_BLUE
					|| clientItemId == (uint)CardChipType.CHIP_ORANGE)
				{
					// The card chip hint takes the amount as its time.
					playHint(hints, count, (int)clientItemId);
				}
				else
				{
					playItemGet();
				}
				break;
			case DropItemSubType.DropItemSubType_KCoin:
			case DropItemSubType.DropItemSubType_Exp:
				playItemGet();
				break;
		}
	}

	// Only kinds that the hint manager has a hint for are sent.
	private void playHint(SmallGameHintMgr hints, float time, int num)
	{
		if (hints != null)
		{
			hints.PlayHintRequest(subType, time, num);
		}
	}

	private void playItemGet()
	{
		if (s_itemGetAnimation == null)
		{
			s_itemGetAnimation = new ItemGetAnimation();
		}
		s_itemGetAnimation.Play(this);
	}
}
