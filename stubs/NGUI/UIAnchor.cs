// Stand-in for the NGUI UI plug-in's UIAnchor (NGUI 2.0-era fields), it keeps the anchoring settings; nothing is laid out on a screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera = null;
	public UIPanel panelContainer = null;
	public Side side = Side.Center;
	public float depthOffset = 0f;
	public Vector2 relativeOffset = Vector2.zero;
}
