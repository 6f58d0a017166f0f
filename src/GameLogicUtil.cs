using UnityEngine;

/// <summary>
/// Game-wide state: quitting, and whether a dialog holds the mouse.
/// </summary>
public static class GameLogicUtil
{
	public enum NetworkState_E
	{
		Network_Good,
		Network_Normal,
		Network_Poor,
		Network_VeryPoor,
		Network_Lag,
	}

	// Open dialogs that hold the mouse (AddMouse/ReleaseMouse pairs).
	private static int s_mouseHolders = 0;

	/// <summary>
	/// With force the game ends; without it MiscGUITips.OnApplicationQuit cancels the quit and asks first.
	/// </summary>
	public static void QuitGame(bool force)
	{
		MiscGUITips.s_isQuit = force;
		Application.Quit();
	}

	public static void AddMouse()
	{
		s_mouseHolders++;
	}

	// Some close paths release twice, so the count stops at 0.
	public static void ReleaseMouse()
	{
		if (s_mouseHolders > 0)
		{
			s_mouseHolders--;
		}
	}

	/// <summary>
	/// True when no dialog holds the mouse, so a click may fire.
	/// </summary>
	public static bool IsMouseFree()
	{
		return s_mouseHolders == 0;
	}

	/// <summary>
	/// The authorisation window belongs to the host, and no message tells the game that it is open,
	/// so the game never sees it.
	/// </summary>
	public static bool IsWeiboAuthorizeWndActive()
	{
		return false;
	}
}
