using UnityEngine;

/// <summary>
/// 状态变化回调
/// </summary>
public interface IGameViewStateChangeListener
{
    /// <summary>
    /// 状态已经发生变化，此时GameViewStateManager.m_curState
    /// 已经成为新状态的枚举值
    /// </summary>
    /// <param name="stateManager">State manager.</param>
    void gameViewStateChanged( GameViewStateManager stateManager );
};

/// <summary>
/// 2D端的状态
/// </summary>
public enum GameViewState {
    /// <summary>
    /// idle is the zero value, so a default-initialised state reads as idle.
    /// </summary>
    idle,                   /// 空闲状态
    create_connection,      /// 尝试与2D服务端建立连接
    load_essential_res,     /// 加载必要的内容
    waiting_for_scene,      /// 等待收2D到场景指令
    playing,                /// 正在游戏中
};
