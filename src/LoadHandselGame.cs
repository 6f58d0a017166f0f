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

	// The wheel scene, which the forest party shares (it strips the wheel's behaviours from its copy).
	public const int SCENE_PREFAB = 118;
	// The entry effect: HandselEnterAni_mono one level below its root starts the game when it ends.
	public const int ENTER_PREFAB = 403;

	private uint m_win = 0;
	private GameObject m_scene = null;
	private ShowHandselResult m_result = null;

	private static readonly LoadHandselGame s_instance = new LoadHandselGame();

	public static LoadHandselGame instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// The host's wheel (type, wheel kind and amount of each slot), the slot the spin lands on and what it wins:
	/// firing stops while the entry effect plays.
	/// </summary>
	public void Load(int[] cfg, int curID, uint win)
	{
		s_handselCfg = cfg;
		s_curID = curID;
		m_win = win;
		MiscGUITips.instance.ShowStopFire(-1f);
		GameObject enter = Object.Instantiate(PrefabManager.instance.getPrefab(ENTER_PREFAB)) as GameObject;
		enter.transform.parent = GameKernalObjects.s_nguiCamera.transform;
	}

	/// <summary>
	/// Called when the entry animation ends: the game is on from here, and the listeners close what
	/// must not stay over the wheel.
	/// </summary>
	public void StartHandselGame()
	{
		s_IsEnable = true;
		// Away from the pusher, as the forest party places its copy.
		m_scene = Object.Instantiate(PrefabManager.instance.getPrefab(SCENE_PREFAB), new Vector3(0f, 0f, -100f), Quaternion.identity) as GameObject;
		Debug.Log("handsel game started, slot " + s_curID);
		if (onStartHandselGame != null)
		{
			onStartHandselGame();
		}
	}

	// The win screen, once the spin has stopped on the slot.
	public void ShowResult()
	{
		m_result = new ShowHandselResult();
		m_result.OnEnter(m_win);
	}

	// Back to the pusher: the win screen and the wheel go (the wheel's screen with it).
	public void EndHandselGame()
	{
		if (m_result != null)
		{
			m_result.OnExit();
			m_result = null;
		}
		Object.Destroy(m_scene);
		s_IsEnable = false;
	}
}
