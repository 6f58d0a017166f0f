// Stand-in for the NGUI UI plug-in's UIDraggablePanel and UIDragPanelContents (NGUI 2.x), moving the contents of a clipped panel
// shifts the panel and moves its clip window back by the same amount, so the window stays in place over the contents.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	// Multiplier of a drag on each axis (0 locks an axis).
	public Vector3 scale = Vector3.one;
	public UIScrollBar verticalScrollBar;

	Vector3 mMoved = Vector3.zero;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			panel.clipRange = new Vector4(cr.x - relative.x, cr.y - relative.y, cr.z, cr.w);
		}
		mMoved += relative;
	}

	// Back to where the contents started.
	public void ResetPosition()
	{
		MoveRelative(Vector3.zero - mMoved);
		mMoved = Vector3.zero;
	}

	public void Drag(Vector2 delta)
	{
		MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale));
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggablePanel != null)
			draggablePanel.Drag(delta);
	}
}
