using UnityEngine;

/// @brief 游戏内GameInfoModel中数据变化的代码，调用IGameInfoSubscriber.gameInfoChanged(chairID, typCode, param)方法时，以此枚举值为参数
public enum GameInfoChangeTypeCode {
    /// @brief 玩家子弹类型变化
    PlayerBulletType,
    /// @brief 玩家进入游戏
    PlayerCome,
    /// @brief 玩家离开游戏
    PlayerLeave,
    /// @brief 玩家状态变化，IPC_SUB_USER_STATUS
    PlayerStatusChanged,
    /// @brief 游戏内场景初始化
    InitSceneRecieved,
    /// @brief 更新了GameServerInfo，非玩家状态，一般在2D端已经Connect上IPC Socket之后，才会通过读取共享内存得到
    GameServerInfoChanged,
    /// @brief 玩家子弹数量变化，参数param为IPC_UserScore
    PlayerBulletLeftChange,
    /// @brief 买子弹不成功，参数param为当前价格类型
    PlayerBulletBuyFailed,
    /// @brief 赠费变化
    HandselChanged,
    /// @brief 游戏内玩家游戏经验值变化
    GameExpChanged,
    /// @brief 玩家升级
    LevelUp,
    /// @brief 玩家分数变化，参数param为IPC_UserScore
    PlayerScoreChanged,
    /// @brief 玩家游戏内积分变化
    GameHeatChanged,
    /// @brief 玩家发出的最后一个子弹
    LastSyncBullet,
    /// @brief 游戏内的聊天消息
    ChatMessage,
    /// @brief 背包信息变化
    InventoryChanged,
    /// @brief 背包界面使用钻头之后，显示合成界面的事件
    SyntheSmelter,
};

/// @brief 游戏内数据变化的订阅者
public interface IGameInfoSubscriber {
    /// <summary>
    /// The type of param depends on typCode, for example IPC_UserScore for PlayerScoreChanged and a
    /// price type for PlayerBulletBuyFailed. It is null when omitted, so cast it per code.
    /// </summary>
    void gameInfoChanged( int chairID, GameInfoChangeTypeCode typCode, object param = null );
};

/// @brief 购买子弹的窗口
public interface IBulletBuyWindow {
    void buyBulletCostNotEnough( GlobalDef.PriceType priceType );
};
