// Stand-in for the native bag / present-centre view DLL, for running the game's scripts outside the engine.
// It draws nothing; it keeps what it was asked to show, so that the calls can be seen.
using UnityEngine;

public class BagViewDllInterface
{
	private static readonly BagViewDllInterface s_instance = new BagViewDllInterface();

	public static BagViewDllInterface instance
	{
		get { return s_instance; }
	}

	public bool initialized;
	public int platform = -1;
	// The content code last shown (DllWrapper.SICV_*), -1 for none.
	public int shownContent = -1;

	public void initDll(int platformType)
	{
		initialized = true;
		platform = platformType;
	}

	public void showContent(int content, bool show)
	{
		shownContent = show ? content : -1;
		Debug.Log("[BagViewDll] showContent " + content + " " + show);
	}

	public void detectMouseEvent()
	{
	}

	public void draw()
	{
	}

	public void finalize()
	{
		initialized = false;
		shownContent = -1;
	}
}
