using UnityEngine;

//! 界面操作选项
public enum ToggleState
{
	POINTLESS = 0, //!< 无意义
	WAITCLOSE, //!<9点以后 锁定
	COLSE, //!<按钮关闭
	OPEN, //!<按钮开启
	MAINTAIN//!<服务器维护
}

//! 界面提示类型
public enum TipType
{
	TIP_NO = 0, //!<没有提示
	TIP_WILLCLOSE, //!<9点以后 锁定
	TIP_MAINTAIN, //!<服务器维护
	TIP_GRADE, //!<经验不够
	TIP_NOCOIN, //!<金币不够
	TIP_WAIT,//!<正在等级或者发送网络等待
	TIP_NOCOIN2 //!<因为没有金币确实比没有经验惩罚要严格
}

/// <summary>
/// invailID is 0, which is the default. Real heads start at 0x10 (16).
/// </summary>
public enum HeadId
{
	invailID = 0,
	pandaID = 0x10, //熊猫
	horseID = 0x11, //骏马
	dragonID = 0x12, //飞龙
}
