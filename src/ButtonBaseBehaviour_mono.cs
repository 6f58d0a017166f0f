/*
 * Relays NGUI input messages (click, hover, press and drag) from its GameObject to delegates
 * assigned through properties, with the GameObject as the first argument. Every setter combines
 * with +=, so assigning adds a listener instead of replacing earlier ones. Left clicks and
 * hover-in play a sound before the handlers run. Press and release report Input.mousePosition, and
 * drag passes NGUI's movement delta.
 */
using UnityEngine;
public class ButtonBaseBehaviour_mono : MonoBehaviour 
{
	protected guiMouseClick m_clickHandler;
	protected guiMouseClick m_rightClickHandler;
	protected guiMouseClick m_hoverOverHandler;
	protected guiMouseClick m_hoverOutHandler;
	protected guiMouseClick m_releaseHandler;
	protected guiMouseDrag m_dragHandler;
	protected guiMouseDown m_mouseDownHandler;
	protected guiMouseUp m_mouseUpHandler;
	
	/// <summary>
	/// Only the click delegate is cleared. A click handler assigned before Awake has run, for
	/// example while the object was inactive, is lost, while the other delegates keep theirs.
	/// </summary>
	void Awake()
	{
		m_clickHandler = null;
	}
	
	public guiMouseClick clickHander 
	{ 
		get{return m_clickHandler;}
		set
		{
			m_clickHandler += value;
		}
	}
  
    public guiMouseClick rightClickHandler
    {
        set
        {
            m_rightClickHandler += value;
        }
    }
	public guiMouseClick hoverOver
	{
		get{return m_hoverOverHandler;}
		set
		{
			m_hoverOverHandler += value;
		}
	}
	public guiMouseClick hoverOut
	{
		get{return m_hoverOutHandler;}
		set
		{
			m_hoverOutHandler += value;
		}
	}
	public guiMouseClick release
	{
		set
		{
			m_releaseHandler += value;
		}
	}
	public guiMouseDrag dragHander
	{
		get{return m_dragHandler;}
		set
		{
			m_dragHandler += value;
		}
	}
	public guiMouseDown mouseDownHander
	{
		get{return m_mouseDownHandler;}
		set
		{
			m_mouseDownHandler += value;
		}
	}
	public guiMouseUp mouseUpHander
	{
		get{return m_mouseUpHandler;}
		set
		{
			m_mouseUpHandler += value;
		}
	}

	void OnClick()
	{
        // -1 is the left mouse button and -2 the right in NGUI; other touch IDs do nothing.
        if (UICamera.currentTouchID == -1)
        {
            AudioManager.instance.PlayAudio("shubiaoxuanzhong.ogg", 0f, false, 0f, false);
            if (m_clickHandler != null)
            {
                m_clickHandler(gameObject);
            }
        }
        else if (UICamera.currentTouchID == -2)
        {
            if (m_rightClickHandler != null)
            {
                m_rightClickHandler(gameObject);
            }
        }
	}
	void OnHover(bool isOver)
	{
		if( isOver )
		{
            AudioManager.instance.PlayAudio("shubiaoyidong.ogg", 0f, false, 0f, false);
			if( m_hoverOverHandler != null )
			{
				m_hoverOverHandler(gameObject);
			}
		}
		else if(!isOver)
		{
			if( m_hoverOutHandler != null )
			{
				m_hoverOutHandler(gameObject);
			}
		}
	}

	/// <summary>
	/// isDown true means pressed and false means released. Either way the position is the current
	/// mouse position in screen pixels, whatever touch caused the press.
	/// </summary>
	void OnPress(bool isDown)
	{
		if( !isDown )
		{
			if( m_mouseUpHandler != null)
			{
				m_mouseUpHandler(this.gameObject, Input.mousePosition);
			}
		}
		else
		{
			if( m_mouseDownHandler != null)
			{
				m_mouseDownHandler(this.gameObject, Input.mousePosition);
			}
		}
	}

	/// <summary>
	/// curDelta is the movement since the previous drag event, passed through unchanged.
	/// </summary>
	void OnDrag(Vector2 curDelta)
	{
		if( m_dragHandler != null )
		{
			m_dragHandler(this.gameObject, curDelta);
		}
	}
}
