/*
 * Shared monster definitions. MonsterState and MonsterStateChangeCode name the lifecycle steps and
 * the changes reported to an IMonsterStateListener. IMonster exposes a transform, renderers,
 * per-frame update with elapsed time, dying and destroy. Type enums assign fixed numeric IDs, and
 * audio and camera enums name the effect slots.
 */
using UnityEngine;

/// <summary>
/// 怪物状态枚举
/// </summary>
public enum MonsterState
{
    Standby,    // 等待出场
    Appear,     // 上图
    Idle,       // 游动
	HitStruggle,//被子弹打中硬直
    Dead,       // 死亡
	Destroy		// 销毁
};

/// <summary>
/// 怪物状态变化代码
/// </summary>
public enum MonsterStateChangeCode
{
    MonsterBloodChanged,
    MonsterDead,
	MonsterDestroy
};

/// <summary>
/// 怪物状态变化的监听者
/// </summary>
public interface IMonsterStateListener
{
    void monsterStateChanged(MonsterStateChangeCode changeCode);
};

/// <summary>
/// 怪物接口
/// </summary>
public interface IMonster
{
    Transform getTransform();
    Renderer[] getRenders();
    void startDyingAction();
    void update(float deltaT);
    void destroy();
};

public enum MonsterType
{
    /// <summary>
    /// Ordinary monsters use 0 to 18 and bosses start at 100, so any value of 100 or more can be
    /// recognised as a boss ID.
    /// </summary>
    NORMAL_MONSTER = 0,
    MOUSE = 1,
    OX = 2,
    TIGER = 3,
    RABBIT = 4,
    DRAGON = 5,
    SNAKE = 6,
    HORSE = 7,
    SHEEP = 8,
    MONKEY = 9,
    CHICKEN = 10,
    DOG = 11,
    PIG = 12,
    FOX = 13,
    COON = 14,
    PANTHER = 15,
    PANDA = 16,                     /// 熊猫
    SMALL_GOLD_HORSE = 17,
    DW_DRAGON = 18,
    BOSS_LITTLE_LION = 100,
    BOSS_BIG_LION = 101,
    BOSS_FLY_PIG = 102,
    BOSS_GOLD_HORSE = 103,
    BOSS_GOLD_MOUSE = 104,
};

public enum FpMonsterType
{
    /// <summary>
    /// Each gold variant is its plain form plus 4: Lion 1 becomes GoldLion 5, and Rabbit 4 becomes
    /// GoldRabbit 8.
    /// </summary>
    Lion = 1,
    Panda = 2,
    Monkey = 3,
    Rabbit = 4,
    GoldLion = 5,
    GoldPanda = 6,
    GoldMonkey = 7,
    GoldRabbit = 8,
};

/// <summary>
/// 怪物音效类型
/// </summary>
public enum Audio_E
{
    APPEAR,
    IDLE,
    HITED,
    DEAD,
};

/// <summary>
/// 镜头效果
/// </summary>
public enum CamEffect_E
{
    NONE,
    HIT_SCREEN,
    SHAKE,
    FADE_IN,
    FADE_OUT,
};

public enum SpecialEnergy_E
{
    IDLE,
    BUSY,
};
