using UnityEngine;

// Tweens the local Euler angles of the object's transform.
public class TweenEulerAngles : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localEulerAngles = from + (to - from) * factor; }
}
