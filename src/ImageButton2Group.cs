/*
 * Makes a set of UIImageButton2 objects act as exclusive tabs. Each button gets a
 * ButtonBaseBehaviour_mono whose click handler calls setCurrentButton. That method marks the
 * chosen button pressed in the group and all others unpressed, calls OnClick on each so it
 * refreshes, then raises tabButtonChanged.
 */
using UnityEngine;
using System.Collections;

public class ImageButton2Group 
{
	public delegate void TabButtonChanged(UIImageButton2 tabButton);
	
	public TabButtonChanged tabButtonChanged;
	
	private ArrayList m_buttons;
	
	public ImageButton2Group()
	{
		m_buttons = new ArrayList();
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ImageButton2Group"/> class.
	/// </summary>
	/// <param name="argButtonList">Argument button list.</param>
	public ImageButton2Group(ArrayList argButtonList)
	{
		// The caller's list is kept by reference, so later changes to it change the group.
		m_buttons = argButtonList;
		
		foreach(UIImageButton2 btn in m_buttons)
		{
			btn.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = onButtonClick;
		}
		
		// tabButtonChanged cannot have been set yet, so this first selection raises no event.
		changed();
	}
	
	public void addButton(UIImageButton2 imageButton)
	{
		m_buttons.Add(imageButton);
		imageButton.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = onButtonClick;
		
		// Every addition resets the selection to the first button, even if another tab was
		// current.
		changed();
	}
	
	public int index(UIImageButton2 button)
	{
		return m_buttons.IndexOf(button);
	}
	
	private void changed()
	{
		if(m_buttons.Count > 0)
		{
			setCurrentButton(m_buttons[0] as UIImageButton2);
		}
	}
	
	public void setCurrentButton(int btnIndex)
	{
		// An index outside the list makes the ArrayList indexer throw.
		setCurrentButton(m_buttons[btnIndex] as UIImageButton2);
	}
	
	/// <summary>
	/// Sets the current button.
	/// </summary>
	/// <param name="imageButton">Image button.</param>
	public void setCurrentButton(UIImageButton2 imageButton)
	{
		imageButton.pressedInButtonGroup = true;
		imageButton.OnClick();
		foreach(UIImageButton2 button in m_buttons)
		{
			if(button != imageButton)
			{
				button.pressedInButtonGroup = false;
				button.OnClick();
			}
		}

		if(tabButtonChanged != null)
		{
			tabButtonChanged(imageButton);
		}
	}
	
	private void onButtonClick(GameObject target)
	{
		setCurrentButton(target.GetComponent<UIImageButton2>());
	}
}
