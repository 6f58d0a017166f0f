// Stand-in for the NGUI UI plug-in's UIImageButton (NGUI 2.x, as modified by the project: pressedInButtonGroup and a public OnPress),
// swaps the target sprite between the normal, hover and pressed names as UICamera's events arrive.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	// Set by a button group on its current button: it then keeps the pressed sprite.
	public bool pressedInButtonGroup = false;

	void OnEnable()
	{
		if (target != null)
			target.spriteName = pressedInButtonGroup ? pressedSprite : (UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite);
	}

	void Start()
	{
		if (target == null)
			target = GetComponentInChildren<UISprite>();
	}

	void OnHover(bool isOver)
	{
		if (enabled && target != null && !pressedInButtonGroup)
			target.spriteName = isOver ? hoverSprite : normalSprite;
	}

	public void OnPress(bool pressed)
	{
		if (!enabled || target == null)
			return;
		if (pressedInButtonGroup)
			target.spriteName = pressedSprite;
		else
			target.spriteName = pressed ? pressedSprite : (UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite);
	}
}
