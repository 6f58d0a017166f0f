// Stand-in for the NGUI UI plug-in's UIPanel and UIDrawCall.Clipping (NGUI 2.x), a panel holds its clipping state and an alpha for its widgets.
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	// Centre x, y and width, height of the clip window in the panel's local space.
	public Vector4 clipRange = new Vector4(0f, 0f, 0f, 0f);
	public Vector2 clipSoftness = new Vector2(40f, 40f);
}
