/*
 * Gives its GameObject a BoxCollider at Start and forwards NGUI's OnClick and OnHover messages to
 * delegates registered through properties, passing the GameObject as sender. Each setter combines
 * with +=, so several listeners can subscribe and assigning null leaves existing ones in place. A
 * left click plays a selection sound before its handlers run, and hovering in plays a move sound.
 */
using UnityEngine;

public class AddBoxColliderBehaviour_mono : MonoBehaviour 
{
	void Start()
	{
		gameObject.AddComponent<BoxCollider>();
	}
	
	protected guiMouseClick m_clickHandler;
	protected guiMouseClick m_rightClickHandler;
	protected guiMouseClick m_hoverOverHandler;
	protected guiMouseClick m_hoverOutHandler;
	
	/// <summary>
	/// Assignment adds a subscriber rather than replacing, so the getter returns every handler
	/// added so far.
	/// </summary>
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

    void OnClick()
    {
        // NGUI reports the left mouse button as -1 and the right as -2; any other touch ID, such
        // as the middle button or a finger, is ignored.
        if (UICamera.currentTouchID == -1)
        {
            AudioManager.instance.PlayAudio("shubiaoxuanzhong.ogg", 0f, false, 0f, false);
            if (m_clickHandler != null)
            {
                m_clickHandler(gameObject);
            }
        }
        else if( UICamera.currentTouchID == -2 )
        {
            if (m_rightClickHandler != null)
            {
                m_rightClickHandler(gameObject);
            }
        }
    }
    void OnHover(bool isOver)
    {
        // Only entering plays a sound; leaving calls the hover-out handlers silently.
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
}
