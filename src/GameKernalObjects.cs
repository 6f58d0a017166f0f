using System.Collections.Generic;
using UnityEngine;

// The static hub through which the game's parts reach the connection, the managers and the main scene objects.
public static class GameKernalObjects
{
	public static IRemoteConnection remoteConnection;
	public static ResourceManagerBase resourceManager;
	public static GUIManagerBase_mono guiManager;
	public static GUIManagerImpl_mono s_guiImplMgr;
	public static HandselGUIImpl_mono s_handselGUIImpl;
	public static GUIStyle dynamicTextStyle;

	public static Camera s_nguiCamera;
	public static Camera s_mainCamera;
	public static Camera s_forestPartyCamera;
	public static GameObject s_mainGamePanel;
	public static GameObject s_mainUiPanel;
	public static GameObject s_gameInfoPanel;
	public static GameObject s_mainScene;
	public static GameObject s_MainSceneLightGroup;
	public static GameObject s_bloodContainer;
	public static GameObject s_bulletContainer;

	public static Gres s_gres;
	public static Pullpar s_pullpar;
	public static PusherStrikeBehaviour_mono s_pusherStrike;
	public static ZombieRoulette s_zombieRoulette;
	public static CamEffectMgr s_camEffectMgr;
	public static SmallGameHintMgr s_smallGameHintsMgr;
	public static BossHintManager s_bossHintMgr;

	// The resource table (the "resources" config), filled by whoever reads that config; keyed by resource id.
	public static readonly Dictionary<int, ResourceItem> resourceItems = new Dictionary<int, ResourceItem>();

	// Null for an id that the resource table lacks.
	public static ResourceItem getResourceItem(int resourceID)
	{
		ResourceItem item;
		resourceItems.TryGetValue(resourceID, out item);
		return item;
	}
}
