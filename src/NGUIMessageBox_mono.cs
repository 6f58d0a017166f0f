/*
 * A modal message-box window with a title, body text and either an OK button or both OK and Cancel
 * buttons. Callers first pass the texts, mode and optional click handlers to setProperties. When
 * the window's resources finish loading, windowResLoadComplete builds the background, title,
 * content and buttons in that order, because the title and content positions are computed from the
 * background's scale. A click runs the matching handler if one was given and then hides the
 * window, and the object destroys itself once hiding completes. The asset properties at the end
 * return empty defaults for subclasses to override.
 */
using UnityEngine;

public class NGUIMessageBox_mono : WindowBaseBehaviour_mono
{
	/// <summary>
	/// Selects whether buildButtons creates the Cancel button alongside OK.
	/// </summary>
	public enum MessageBoxButtonMode
	{
		OK,
		OKCancel
	};

	//记录窗口状态用
	protected string m_title;
	/// <summary>
	/// These fields are only read by the build methods, so they must be filled by setProperties
	/// before resource loading completes.
	/// </summary>
	protected string m_content;
	protected MessageBoxButtonMode m_buttonMode;	
	protected guiMouseClick m_okHandler;
	protected string m_okTitle;	
	protected guiMouseClick m_cancelHandler;
	protected string m_cancelTitle;
	
	//创建窗口用的组件	
	protected GameObject m_background;
	protected GameObject m_titleLabel;
	protected GameObject m_contentLabel;
	protected GameObject m_buttonOk;
	protected GameObject m_buttonCancel;
	
	public NGUIMessageBox_mono ()
	{
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		// Precondition: a UIAnchor must already be on this object, since its depthOffset is set
		// without a null check.
		UIAnchor anchor = this.gameObject.GetComponent<UIAnchor>();
		anchor.depthOffset = -1;
	}
	
	public void setProperties (
		string title, 
		string content, 
		MessageBoxButtonMode buttonMode, 
		guiMouseClick okHandler, 
		string okTitle, 
		guiMouseClick cancelHandler, 
		string cancelTitle
	)
	{
		m_title = title;
		m_content = content;
		m_buttonMode = buttonMode;
		m_okHandler = okHandler;
		m_okTitle = okTitle;
		m_cancelHandler = cancelHandler;
		m_cancelTitle = cancelTitle;
	}

	#region implemented abstract members of WindowBaseBehaviour_mono
	
	protected override int windowID {
		get {
			return 1;
		}
	}
	
	protected override void windowResLoadComplete ()
	{
		base.windowResLoadComplete ();
		buildBackground ();
		buildTitle ();
		buildContent ();
		buildButtons ();
	}
	#endregion

	protected override void onWindowHideAfter (ObjectFading fading)
	{
		base.onWindowHideAfter (fading);
		// Each box is single-use: once hidden it is destroyed, so a new one must be created for
		// the next message.
		Destroy (this.gameObject);
	}
	
	protected virtual void buildBackground ()
	{
		m_background = NGUIComponentFactory.createSprite<UISlicedSprite> 
	(
			this.gameObject,
			"messageBoxBackground",
			assetAtlas,
			backgroundSpriteName,
			backgroundSpriteScale,
			Vector3.zero		
	);
		// The collider on the full background catches clicks on the box area, so they hit the box
		// rather than whatever lies behind it.
		NGUITools.AddWidgetCollider(m_background);
	}

	protected virtual void buildTitle ()
	{
		Vector3 bgScale = m_background.transform.localScale;
		float fontSize = 12f;
		// Places the title's top edge half a font height below the background's top. For example,
		// a background height of 200 gives y = (200 - 12) / 2 = 94, with the top at 100.
		Vector3 position = new Vector3 (0, (bgScale.y - fontSize) * 0.5f, -1);
		m_titleLabel = NGUIComponentFactory.createLabel (
		this.gameObject,
		"lbTitle",
			GlobalFont.font,
		position,
		0,
		UIWidget.Pivot.Top,
		12,
		0xFFFFFFFF,
		UILabel.Effect.Outline,
		0xFF484848);
		m_titleLabel.GetComponent<UILabel>().text = m_title;
	}
	
	protected virtual void buildContent ()
	{
		// Keeps 15 units of margin on each side. The printed width is scaled by 12 to match the
		// label's font scale. For example, a background width of 300 gives 270; a printed width of
		// 15 becomes 180, which fits on one line and is centred at x 0, while a longer text is
		// left-pivoted at x -135 and wraps at 270.
		int lineWidth = (int)(m_background.transform.localScale.x - 30.0f);
		Vector2 realSize = GlobalFont.font.CalculatePrintedSize(m_content, false, UIFont.SymbolStyle.None);
		bool singleLine = realSize.x * 12f < lineWidth;
		
		m_contentLabel = NGUIComponentFactory.createLabel(
			this.gameObject,
			"lbMainContent",
			GlobalFont.font,
			singleLine ? new Vector3(0, 25, -1) : new Vector3(-lineWidth * 0.5f, 25, -1),
			lineWidth,
			singleLine ? UIWidget.Pivot.Center : UIWidget.Pivot.Left,
			12,
			0xFFFFFF00,
			UILabel.Effect.None,
			0xFF484848);
		
		m_contentLabel.GetComponent<UILabel>().text = m_content;
	}
		
	protected virtual void buildButtons ()
	{
		Vector3 okBtnPos = okButtonPosition;
		
		if(m_buttonMode == MessageBoxButtonMode.OKCancel)
		{		
			// The normal, hover and pressed sprites are expected in the atlas as name, name + "_1"
			// and name + "_2".
			m_buttonCancel = NGUIComponentFactory.createImageButton(
				this.gameObject,
				"messageBoxBtnCancel",
				assetAtlas,
				cancelButtonSpriteName, 
				cancelButtonSpriteName + "_1",
				cancelButtonSpriteName + "_2",
				cancelButtonScale,
				cancelButtonPosition,
				GlobalFont.font,
				m_cancelTitle,
				false);			
			
			ButtonBaseBehaviour_mono btnCanceld;
			btnCanceld = m_buttonCancel.AddComponent<ButtonBaseBehaviour_mono>();
			btnCanceld.clickHander = new guiMouseClick(cancelClick);
		}else
		{
			//只有OK的盒子
			okBtnPos.x = 0.5f;

		}
		
		
		
		m_buttonOk = NGUIComponentFactory.createImageButton(
			this.gameObject,
			"messageBoxBtnOK",
			assetAtlas,
			okButtonSpriteName, 
			okButtonSpriteName + "_1",
			okButtonSpriteName + "_2",
			okButtonScale,
			okBtnPos,
			GlobalFont.font,
			m_okTitle,
			false);		
		m_buttonOk.AddComponent<ButtonBaseBehaviour_mono>().clickHander = new guiMouseClick(okClick);
	}

	protected virtual void okClick(GameObject target)
	{
		// Both handlers are optional. hide() runs whether or not a handler is set.
		if(m_okHandler != null)
		{
			m_okHandler(target);
		}
		hide();
	}
	
	protected virtual void cancelClick(GameObject target)
	{
		if(m_cancelHandler != null)
		{
			m_cancelHandler(target);
		}
		hide();
	}
	
	#region  Template Methods
	protected virtual UIAtlas assetAtlas
	{
		get
		{
			return null;
		}
	}
	
	
	protected virtual string backgroundSpriteName
	{
		get
		{
			return string.Empty;
		}
	}

	protected virtual Vector3 backgroundSpriteScale
	{
		get
		{
			return Vector3.zero;
		}
	}
		
	protected virtual string okButtonSpriteName
	{
		get
		{
			return string.Empty;
		}
	}
	
	protected virtual Vector3 okButtonScale
	{
		get
		{
			return Vector3.zero;
		}
	}
	
	protected virtual Vector3 okButtonPosition
	{
		get
		{
			return Vector3.zero;
		}
	}
	
	protected virtual string cancelButtonSpriteName
	{
		get
		{
			return string.Empty;
		}
	}
	
	protected virtual Vector3 cancelButtonScale
	{
		get
		{
			return Vector3.zero;
		}
	}
	
	protected virtual Vector3 cancelButtonPosition
	{
		get
		{
			return Vector3.zero;
		}
	}
	#endregion
}
