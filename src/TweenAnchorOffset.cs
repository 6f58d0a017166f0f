using UnityEngine;

// Tweens the relative offset (x, y) of a UIAnchor.
public class TweenAnchorOffset : UITweener
{
	public UIAnchor target;
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (target != null)
		{
			Vector3 v = from + (to - from) * factor;
			target.relativeOffset = new Vector2(v.x, v.y);
		}
	}
}
