/*
 * Message box button flags and the delegates for window, mouse and button callbacks.
 */
using UnityEngine;

//! 消息框按钮类型
public enum MessageBoxButtonMode
{
	/// <summary>
	/// Each mode is a separate bit, so both buttons together can be expressed as 0x0003.
	/// </summary>
	MB_BUTTON_OK = 0x0001,
	MB_BUTTON_CANCEL = 0x0002,
}

//! 变化切窗口行为
public delegate void WndChangeBehav();

public delegate void guiMouseDown(GameObject target, Vector2 curPos);
public delegate void guiMouseUp(GameObject target, Vector2 curPos);
public delegate void guiMouseClick(GameObject target);
public delegate void guiMouseDrag(GameObject target, Vector2 curDelta);
//! 消息按钮回调函数
public delegate void MessageButtonClick( MessageBoxButtonMode mode );

public delegate void startHandselGame();
//! 进入森林派对窗口
public delegate void EnterForestParty();
