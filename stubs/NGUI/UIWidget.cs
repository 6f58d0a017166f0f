// Stand-in for the NGUI UI plug-in's UIWidget (NGUI 2.x), the base of every drawn element; no rendering, it holds the state.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public virtual Material material { get { return null; } }

	// Size in local units (before the transform's scale); sprites are scaled quads, so 1 x 1.
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	// Offset of the drawn rectangle from the transform, in relative units (0..-1 on x, 0..1 on y).
	public Vector2 pivotOffset
	{
		get
		{
			int i = (int)mPivot;
			return new Vector2(-(i % 3) * 0.5f, (i / 3) * 0.5f);
		}
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}
