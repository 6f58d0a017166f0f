using UnityEngine;

// The NGUI panels that windows and hints hang under: the main UI's panels, found by GUIManagerImpl_mono.initialize, and the activity button strip.
public static class NGUIPanelObjects
{
	public static GameObject s_bottomPanel;
	public static GameObject s_topPanel;
	public static GameObject s_rightPanel;
	public static GameObject s_leftPanel;
	public static GameObject s_centerPanel;
	public static GameObject s_hintPanel;
	public static GameObject s_bossHintPanel;
	// Set by ActivityPopupBtnList_mono when it builds its strip.
	public static GameObject s_activityBtnsPanel;
}
