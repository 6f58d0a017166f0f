/*
 * Implements a chat panel that slides between two anchor offsets. Awake builds the anchor, two
 * 0.25-second tweens, the background, a scroll bar, the buttons, a scrolling text area and an
 * input field, then subscribes to game info events. toggle and hide drive the fade and the input
 * focus through m_show. Typed text goes through onInputSubmit, which allows one send per 2.5
 * seconds, filters words, cuts the text to 20 characters and sends a packet. Incoming channel-0
 * chat events and addText both append to the text area.
 */
using UnityEngine;

public class ChatModule : GameBehaviour, IGameInfoSubscriber 
{
	/// <summary>
	/// Earliest Time.time at which the next message may be sent. It starts at 0, so the first send
	/// passes.
	/// </summary>
	private float m_nextChatTime;

	private UIScrollBar m_scrollBar;

	private UIInput m_input;

	/// <summary>
	/// Text area created in Awake; every line shown in the chat goes through it.
	/// </summary>
	private ChatAreaPanel _mCurrentScrollableText;

	private TabContainer m_channels;

	private ObjectFading m_fading;

	/// <summary>
	/// True while the panel is shown. Both toggle and hide keep it in step with the fade state.
	/// </summary>
	private bool m_show;

	public void toggle()
	{
		if (m_show)
		{
			m_input.selected = false;
			m_fading.hide();
		}
		else
		{
			m_input.selected = true;
			m_fading.show();
		}
		m_show = !m_show;
	}

	/// <summary>
	/// Unlike toggle, this does nothing when the panel is already hidden, so repeated calls don't
	/// flip it back open.
	/// </summary>
	public void hide()
	{
		if (m_show)
		{
			m_show = !m_show;
			m_input.selected = false;
			m_fading.hide();
		}
	}

	public bool isHide()
	{
		return !m_show;
	}

    /// <summary>
    /// Reacts only to ChatMessage events whose param is a UserChatMessage. Channel 0 is formatted
    /// with resource string 19 from the sender name and content. Any other channel is logged as an
    /// error and dropped.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    {
        switch (typCode)
        {
            case GameInfoChangeTypeCode.ChatMessage:
                UserChatMessage userChatMessage = param as UserChatMessage;
                if (userChatMessage != null)
                {
                    if (userChatMessage.channelType == 0)
					{
						_mCurrentScrollableText.append(getResString(19u, new object[]
						{
                            userChatMessage.senderName,
                            userChatMessage.content
						}));
                    }
					else
                    {
                        Debug.LogError("wrong message ID");
                    }
				}
                break;
        }
    }

	public bool isFocus
	{
		get
		{
			// Reports false before Awake has created the input.
			return m_input == null ? false : m_input.selected;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		m_show = false;
		m_nextChatTime = 0f;
		UIAnchor uIAnchor = base.gameObject.AddComponent<UIAnchor>();
		uIAnchor.relativeOffset = new Vector2(0.605f, -0.235f);
		m_fading = base.gameObject.AddComponent<ObjectFading>();
		TweenAnchorOffset tweenAnchorOffset = base.gameObject.AddComponent<TweenAnchorOffset>();
		tweenAnchorOffset.target = uIAnchor;
		tweenAnchorOffset.updateFactor = new TweenAnchorOffset.UpdateFactor(MathUtils.CubicAccelerateLerp);
		tweenAnchorOffset.duration = 0.25f;
		tweenAnchorOffset.from = new Vector3(0.605f, -0.3f, 0f);
		// The show tween moves the anchor's x from 0.605 to 0.354, and the hide tween below moves
		// it back.
		tweenAnchorOffset.to = new Vector3(0.354f, -0.3f, 0f);
		tweenAnchorOffset.method = UITweener.Method.EaseIn;
		m_fading.addShowTweener(tweenAnchorOffset);
		TweenAnchorOffset tweenAnchorOffset2 = base.gameObject.AddComponent<TweenAnchorOffset>();
		tweenAnchorOffset2.target = uIAnchor;
		tweenAnchorOffset2.updateFactor = new TweenAnchorOffset.UpdateFactor(MathUtils.CubicDecelerateLerp);
		tweenAnchorOffset2.duration = 0.25f;
		tweenAnchorOffset2.from = new Vector3(0.354f, -0.3f, 0f);
		tweenAnchorOffset2.to = new Vector3(0.605f, -0.3f, 0f);
		tweenAnchorOffset2.method = UITweener.Method.EaseOut;
		m_fading.addHideTweener(tweenAnchorOffset2);
		UIAtlas atlas = m_atlasManager.getAtlas(200);
		GameObject gameObject = NGUIComponentFactory.createSprite<UISlicedSprite>(base.gameObject, "chatAreaBg", atlas, "wchatbackground", new Vector3(227f, 232f, 1f), new Vector3(38f, 14f, 0f), UIWidget.Pivot.Center, true);
        gameObject.AddComponent<BoxCollider>().isTrigger = true;
		m_scrollBar = NGUIComponentFactory.createScrollBar(base.gameObject, "scrollBar", atlas, UIScrollBar.Direction.Vertical, "wscrollbarbg2", "wscrollbarfore1", new Vector3(19f, 164.19f, 1f), new Vector3(19f, 164.19f, 1f), new Vector3(142.3f, 108.79f, 0f)).GetComponent<UIScrollBar>();
		NGUIComponentFactory.createImageButton(base.gameObject, "btnSend", atlas, "wsendbtn2", "wsendbtn1", "wsendbtn3", new Vector3(47f, 22f, 1f), new Vector3(96.9f, -82.5f, -3.47f), null, null, true).AddComponent<ButtonBaseBehaviour_mono>().clickHander+=onBtnSendClick;
		UIImageButton component = NGUIComponentFactory.createImageButton(base.gameObject, "btnChatface", atlas, "wchatsprite2", "wchatsprite1", "wchatsprite3", new Vector3(47f, 22f, 1f), new Vector3(133.7f, -82.5f, -3.47f), null, null, true).GetComponent<UIImageButton>();
		// The face button is created and then at once marked invalid with its third sprite.
		UnityUtils.SetImageButtonInvalid(component, "wchatsprite3");
		NGUIComponentFactory.createButton(base.gameObject, "closebutton", atlas, "btnClose", new Vector3(15.9f, 19.6f, 1f), new Vector3(142.1f, 119.8f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			toggle();
		};
		GameObject gameObject2 = NGUITools.AddChild(base.gameObject);
		gameObject2.name = "chatTextArea";
		// This local shares the field's name; it is configured here and then copied into the
		// field.
		ChatAreaPanel _mCurrentScrollableText = gameObject2.AddComponent<ChatAreaPanel>();
		_mCurrentScrollableText.panelWidth = 199;
		_mCurrentScrollableText.panelHeight = 166;
		_mCurrentScrollableText.relativeOffset = new Vector2(0.037f, 0.015f);
		_mCurrentScrollableText.font = GlobalFont.font;
		
		_mCurrentScrollableText.scrollBar = m_scrollBar;
		this._mCurrentScrollableText = _mCurrentScrollableText;
		GameObject child = NGUIComponentFactory.createLabel(base.gameObject, "chatInput", GlobalFont.font, new Vector3(-63.03f, -71.56f, -2f), 135, UIWidget.Pivot.TopLeft, 17, 4294967040u, UILabel.Effect.None, 4282927176u, true);
		UILabel inputLabel = child.GetComponent<UILabel>();
		inputLabel.transform.localScale = new Vector3(16.4f, 23.57f, 1f);
		m_input = NGUIComponentFactory.createInput(inputLabel, 50, 1).GetComponent<UIInput>();
		m_input.onSubmit += new UIInput.OnSubmit(onInputSubmit);
		// Subscribing is what routes chat events to gameInfoChanged.
		m_gameStatistic.addGameInfoSubscriber(this);
	}

	/// <summary>
	/// Send button path: reuses onInputSubmit, then gives focus back to the input so typing can
	/// continue. Empty input is ignored.
	/// </summary>
	private void onBtnSendClick(GameObject go)
	{
		string text = m_input.text;
		if (text.Length > 0)
		{
			onInputSubmit(text);
			m_input.selected = true;
		}
	}

	private void onInputSubmit(string inputText)
	{
		if (inputText.Length == 0)
		{
			return;
		}
		// Within 2.5 seconds of the last send, shows resource string 20 in the chat area instead.
		// The typed text is kept because the input is cleared only after this check.
		if (UnityEngine.Time.time < m_nextChatTime)
		{
			_mCurrentScrollableText.append(getResString(20u));
			return;
		}
		m_nextChatTime = UnityEngine.Time.time + 2.5f;
		m_input.text = string.Empty;
		IPCPackageWritter ipcpackageWritter = new IPCPackageWritter(100, 1012);
		// The packet body is an int 0 followed by the text written through MemoryUtil with a
		// length of 256.
		ipcpackageWritter.writer.Write(0);
		// Filtering runs before truncation, so the 20-character cut applies to the filtered text.
		// A 25-character filtered message is sent as its first 20 characters.
		inputText = WordFilter.FilterString(inputText);
		if (inputText.Length > 20)
		{
			string text = inputText.Substring(0, 20);
			MemoryUtil.writeString(ipcpackageWritter.writer, text, 256);
			m_remoteConnection.sendRemotePackage(ipcpackageWritter);
		}
		else
		{
			MemoryUtil.writeString(ipcpackageWritter.writer, inputText, 256);
			m_remoteConnection.sendRemotePackage(ipcpackageWritter);
		}
	}

    /// <summary>
    /// Appends straight to the text area, without the rate limit, filter or truncation of
    /// onInputSubmit.
    /// </summary>
    public void addText(string msg)
    {
        _mCurrentScrollableText.append(msg);
    }
}
