/*
 * Swaps a sprite's name on press and click. In a button group, the sprite is set to the pressed or
 * clicked name and is not reverted by these handlers. Otherwise it follows the press state and
 * highlight.
 */
using UnityEngine;

public class UIImageButton2 : MonoBehaviour
{
  public UISprite target;
	public string normalSprite;
	public string pressedSprite;
	public string clickedSprite;
  public bool pressedInButtonGroup = false;
	
	void OnEnable() 
  { 
    if (target != null)
    {
      if(pressedInButtonGroup)
      {
        if(null != pressedSprite && string.Empty != pressedSprite)
				target.spriteName = pressedSprite;
			}else
			{
				if(string.Empty == pressedSprite || null == pressedSprite)
				{
					target.spriteName = normalSprite;
				}else if(null != pressedSprite && string.Empty != pressedSprite)
				{
					target.spriteName = UICamera.IsHighlighted(gameObject) ? pressedSprite : normalSprite;
				}
			}
		}
	}
	
	void Start()
	{
		// A target left unset is taken from the first child UISprite. Since OnEnable runs before
		// Start, the first OnEnable then finds target null and does nothing.
		if (target == null) target = GetComponentInChildren<UISprite>();
	}
	
	public void OnPress (bool pressed)
	{
		// A null or empty pressedSprite turns off press swapping entirely.
		if (enabled && null != target && null != pressedSprite && string.Empty != pressedSprite)
		{
			if(pressedInButtonGroup)
			{
				target.spriteName = pressedSprite;
			}else
			{
				target.spriteName = pressed ? pressedSprite : normalSprite;
			}
		}
	}
	
	public void OnClick ()
	{
		if (enabled && target != null)
		{
			if(pressedInButtonGroup)
			{
				target.spriteName = clickedSprite;
			}else
			{
				target.spriteName = UICamera.IsHighlighted(gameObject) ? clickedSprite : normalSprite;
			}
		}
	}
}
