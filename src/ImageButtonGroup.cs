/*
 * Makes a set of UIImageButton objects act as exclusive tabs. A ButtonBaseBehaviour_mono added to
 * each button routes clicks to setCurrentButton. That method presses the chosen button through
 * OnPress(true), releases every other one through OnPress(false), and then raises
 * tabButtonChanged.
 */
using UnityEngine;
using System.Collections;

public class ImageButtonGroup 
{
	public delegate void TabButtonChanged(UIImageButton tabButton);
	
	public TabButtonChanged tabButtonChanged;
	
	private ArrayList m_buttons;
	
	public ImageButtonGroup()
	{
		m_buttons = new ArrayList();
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ImageButtonGroup"/> class.
	/// </summary>
	/// <param name="argButtonList">Argument button list.</param>
	public ImageButtonGroup(ArrayList argButtonList)
	{
		// The passed list is stored by reference, so the caller's later edits to it change the
		// group.
		m_buttons = argButtonList;
		
		foreach(UIImageButton btn in m_buttons)
		{
			btn.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = onButtonClick;
		}
		
		// No handler can be attached before the constructor returns, so this initial selection of
		// the first button fires no event.
		changed();
	}
	
	public void addButton(UIImageButton imageButton)
	{
		m_buttons.Add(imageButton);
		imageButton.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = onButtonClick;
		
		// Adding a button always moves the selection back to the first button.
		changed();
	}
	
	public int index(UIImageButton button)
	{
		return m_buttons.IndexOf(button);
	}
	
	private void changed()
	{
		if(m_buttons.Count > 0)
		{
			setCurrentButton(m_buttons[0] as UIImageButton);
		}
	}
	
	public void setCurrentButton(int btnIndex)
	{
		// An out-of-range index throws from the ArrayList indexer.
		setCurrentButton(m_buttons[btnIndex] as UIImageButton);
	}
	
	/// <summary>
	/// Sets the current button.
	/// </summary>
	/// <param name="imageButton">Image button.</param>
	public void setCurrentButton(UIImageButton imageButton)
	{
		imageButton.pressedInButtonGroup = true;
		imageButton.OnPress(true);
		foreach(UIImageButton button in m_buttons)
		{
			if(button != imageButton)
			{
				button.pressedInButtonGroup = false;
				button.OnPress(false);
			}
		}

		if(tabButtonChanged != null)
		{
			tabButtonChanged(imageButton);
		}
	}
	
	private void onButtonClick(GameObject target)
	{
		setCurrentButton(target.GetComponent<UIImageButton>());
	}
}
