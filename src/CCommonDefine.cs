/*
 * Shared value types and enums for the game: record structs hold a type or ID with a collected
 * count, and enums name weapons, drop items, hints, lottery modes, rooms and screen modes. Most
 * enums take implicit ordinals, so adding a member in the middle shifts every later value. Two
 * small interfaces let callers react to the splash screen and run a queued request through exec.
 */
using UnityEngine;


public struct MonsterRecord
{
	public int m_type; //怪物类型定义
	public int m_getCount; //击杀怪物数量 统计
}

public struct SmallGameRecord
{
	public int m_type;
	public int m_getCount;
}

public struct GiftBoxRecord
{
	public int m_id; //礼盒ID
	/// <summary>
	/// Gold coins held in the box, kept apart from m_getCount, the number of boxes claimed.
	/// </summary>
	public int m_goldCoinCount; //礼盒内中的金币数量
	public int m_getCount;	//领取数量
}

public struct Pagination
{
	public int totalPageNum; //总页数
	public int curPageNum; //当前页
}

public enum Handsel_E
{
	GoldCoin, //金币
	Crystal, //水晶
};

/// @brief 渔夫的大炮类型
public enum Weapon_E
{
	NORMAL_WEAPON = 0, //普通炮
	SUPER_CANNON, //奖池超级炮
	SUPER_LASER_CANNON,//超级激光炮（只能试用1分钟至90秒）
	/// <summary>
	/// Trails the real weapons, so it equals their count: 0, 1 and 2 are taken, which makes
	/// TYPE_CNT 3.
	/// </summary>
	TYPE_CNT,
};

/// <summary>
/// Plain int constants rather than an enum, so values can be stored and compared as raw ints.
/// </summary>
public static class LauncherEffect
{
	public const int None = 0;
	public const int Acceleration = 1;
	public const int Succession = 2;
}

public enum DropItemSource
{
	DropItemSource_Monster,
	DropItemSource_Pullpar,
	DropItemSource_Unknown,
};

public enum DropItemSubType
{
	/// <summary>
	/// Starting at -1 puts DropItemSubType_GoldCoin at 0, and the implicit values then run up to 17
	/// for DropItemSubType_ClientItem and 18 for DropItemSubType_Unknown.
	/// </summary>
	DropItemSubType_None = -1,
	DropItemSubType_GoldCoin,// 金币
	DropItemSubType_Crystal,// 水晶
	DropItemSubType_KCoin,// K币
	DropItemSubType_GameCoins,// 游戏币
	DropItemSubType_Exp,// 经验值
	DropItemSubType_ClearPush,// 裁判清场旗 
	DropItemSubType_BarrierUp,// 潜水面罩
	DropItemSubType_PullparNextLayer,// 跳奖池第一层掉落物
	DropItemSubType_Jackpot,// 百发百中大奖池
	DropItemSubType_SuperCannon,// 大宝炮
	DropItemSubType_PullparLastLayer,// 跳奖池最后一层掉落物
	DropItemSubType_FlyCoin,
	DropItemSubType_AutoAttack_10,// 10秒自动攻击
	DropItemSubType_AutoAttack_30,// 30秒自动攻击
	DropItemSubType_DoubleAttack_5,// 加倍攻击5秒 
	DropItemSubType_DoubleAttack_10,// 加倍攻击10秒
	DropItemSubType_BeforeClientItem,
	DropItemSubType_ClientItem,// 普通道具掉落
	DropItemSubType_Unknown,
};

public enum DropItemWorthType
{
	DropItemWorthType_ValueByRMB,
	DropItemWorthType_ValueByCoins,
	DropItemWorthType_Unknown,
};

public enum DropItemHint_E
{
	GiftBox1, 
	GiftBox2, 
	GiftBox3, 
	GiftBox4,
	GiftBox5,
	GiftBox6,
	/// <summary>
	/// Ordinals do not follow the names, because there is no GiftBox7 or GiftBox9: GiftBox8 is 6,
	/// GiftBox10 is 7, and CNT works out to 12.
	/// </summary>
	GiftBox8,
	GiftBox10,
	SilverBox, //银宝箱
	GoldBox, //金宝箱
	NewYearKCoin,  //新年专属K币
	Gemstone, //水晶
	CNT,
};

public enum ScrapeLotteryMode 
{
	/// <summary>
	/// Values run from 0 for SCRAPE_INTIAL to 6 for SCRAPE_FREE, in declared order.
	/// </summary>
	SCRAPE_INTIAL,
	SCRAPE_ENABLE, SCRAPE_MANUALSONE,
	SCRAPE_AUTOONE,	SCRAPE_AUTOTENS,SCRAPE_AUTOHUNDRED,
	SCRAPE_FREE,
}

public enum Quality_E
{
	NORMAL=0, GOOD, BEAUTIFUL,
}

public enum RewardType
{
	NOREREWARD = 0, SMALL, GENERAL, BEST, TEN, LOVE, HUNDRED,RUHUA37, 
}

public enum RoomScore
{
	Ten_Room = 0, TwoThousand_Room, TenThousand_Room
}

public enum ScreenMode_E 
{
	WIN_MODE_1024_702 =0, FULL_SCREEN_1024_768
}

/// @brief 启动画面状态的监听者
public interface ISplashViewStateListener
{
	void onsplashLoaded();
	void onsplashTimeout();
}

/// @brief 可执行的请求命令
public interface IRequestCommand
{
	void exec();
}
