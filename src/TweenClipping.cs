using UnityEngine;

// Tweens the clip window size (x: width, y: height) of the object's UIPanel.
public class TweenClipping : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIPanel p = GetComponent<UIPanel>();
		if (p == null)
			return;
		Vector3 v = from + (to - from) * factor;
		Vector4 cr = p.clipRange;
		p.clipRange = new Vector4(cr.x, cr.y, v.x, v.y);
	}
}
