using UnityEngine;

/// <summary>
/// State of the handsel (lucky wheel) bonus game: the host's wheel config (s_handselCfg, three ints a slot: type, wheel
/// kind, amount), the slot the spin lands on (s_curID), and whether the game is on (s_IsEnable). The coin pusher's
/// windows, hints and lottery stand aside while it is on.
/// </summary>
public class LoadHandselGame
{
	public delegate void OnStartHandselGame();

	public static bool s_IsEnable = false;
	public static int s_curID = 0;
	// Null until the host sends a config; the wheel then shows its default slots.
	public static int[] s_handselCfg = null;

	public static event OnStartHandselGame onStartHandselGame;

	private static readonly LoadHandselGame s_instance = new LoadHandselGame();

	public static LoadHandselGame instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// Called when the entry animation ends: the game is on from here, and the listeners close what
	/// must not stay over the wheel.
	/// </summary>
	public void StartHandselGame()
	{
		s_IsEnable = true;
		Debug.Log("handsel game started, slot " + s_curID);
		if (onStartHandselGame != null)
		{
			onStartHandselGame();
		}
	}
}
