// Stand-in for the NGUI UI plug-in's UISlider (NGUI 2.x), its value drives the foreground (a filled sprite's fill, or else its scale
// over fullSize) and the thumb's position.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public Transform foreground;
	public Transform thumb;
	public Direction direction = Direction.Horizontal;
	public Vector2 fullSize = Vector2.zero;

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (rawValue != v)
			{
				rawValue = v;
				UpdateVisuals();
			}
		}
	}

	void Start() { UpdateVisuals(); }

	void UpdateVisuals()
	{
		if (foreground == null)
			return;
		bool h = direction == Direction.Horizontal;
		UIFilledSprite filled = NGUITools.Own<UIFilledSprite>(foreground.gameObject);
		if (filled != null)
			filled.fillAmount = rawValue;
		else
		{
			Vector3 s = foreground.localScale;
			foreground.localScale = h ? new Vector3(fullSize.x * rawValue, s.y, s.z) : new Vector3(s.x, fullSize.y * rawValue, s.z);
		}
		if (thumb != null)
		{
			Vector3 p = foreground.localPosition, t = thumb.localPosition;
			thumb.localPosition = h ? new Vector3(p.x + fullSize.x * rawValue, t.y, t.z) : new Vector3(t.x, p.y + fullSize.y * rawValue, t.z);
		}
	}
}
