// Stand-in for the NGUI UI plug-in's UIScrollBar (NGUI 2.x), scroll value and bar size place the foreground sprite over the background
// (both centre-pivoted) and report changes through onChange.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }
	public delegate void OnScrollBarChange(UIScrollBar sb);

	public UISprite background;
	public UISprite foreground;
	public Direction direction = Direction.Horizontal;
	public OnScrollBarChange onChange;

	[SerializeField] float mSize = 1f;
	[SerializeField] float mScroll = 0f;

	// 0: top (vertical) or left (horizontal); 1: bottom or right.
	public float scrollValue { get { return mScroll; } set { Change(ref mScroll, value); } }
	public float barSize { get { return mSize; } set { Change(ref mSize, value); } }

	void Change(ref float field, float value)
	{
		value = Mathf.Clamp01(value);
		if (field == value)
			return;
		field = value;
		ForceUpdate();
		if (onChange != null)
			onChange(this);
	}

	public void ForceUpdate()
	{
		if (background == null || foreground == null)
			return;
		Transform bg = background.transform, fg = foreground.transform;
		Vector3 s = bg.localScale, p = bg.localPosition, fs = fg.localScale, fp = fg.localPosition;
		if (direction == Direction.Vertical)
		{
			float h = s.y * mSize;
			fg.localScale = new Vector3(fs.x, h, fs.z);
			fg.localPosition = new Vector3(fp.x, p.y + (s.y - h) * (0.5f - mScroll), fp.z);
		}
		else
		{
			float w = s.x * mSize;
			fg.localScale = new Vector3(w, fs.y, fs.z);
			fg.localPosition = new Vector3(p.x + (s.x - w) * (mScroll - 0.5f), fp.y, fp.z);
		}
	}
}
