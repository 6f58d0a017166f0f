/*
 * Enums for a request and reply exchange, boss presence, and why a bullet is removed.
 */
using UnityEngine;

//子弹,boss状态
public enum Balance_E
{
	BalNone,
	BalRequest,//请求
	BalReply,//回应
	BalFinished,
};

public enum BossState_E
{
	NONE,
	READY,
	LEAVE,
}


public enum BulletDestroyReason
{
    recyle_as_bullet,
    goto_coin_pool
};
