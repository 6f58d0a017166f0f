/*
 * Draws a draggable debug window with a toolbar. The first tab shows the collected debug messages
 * in a scrolling, word-wrapped text area with a button that clears them. The window stays hidden
 * until toggle flips the flag. OnGUI draws it on each GUI pass while it is visible, and calls
 * drawInfoOnScreen on every pass. Subclasses set the toolbar rectangle and titles in initGUI and
 * draw every other tab in drawOtherContents.
 */
using UnityEngine;

public class DebugWindow_mono : MonoBehaviour {

	private bool m_bShowDebugWindow;
	private Rect m_debugWndRect;
	private int m_debugWndID;
	private Rect m_groupRect;
	/// <summary>
	/// Index of the selected tab: 0 shows the log, and any other value hands drawing to
	/// drawOtherContents.
	/// </summary>
	protected int m_toolBarIndex;
	private Vector2 m_scrollOffset;
	private Rect m_scrollViewRect;
	/// <summary>
	/// The width stays 460 so wrapped text fits inside the 480-wide scroll view; showLog sets the
	/// height again on every draw.
	/// </summary>
	private Rect m_msgTextRect;
	private Rect m_clearLogRect;

    /// <summary>
    /// GUI.Toolbar reads this rectangle and m_toolbarTitles on every draw, and nothing here assigns
    /// them, so a subclass must set both in initGUI.
    /// </summary>
    protected Rect m_toolbarRect;
    protected string[] m_toolbarTitles;

    private GUIStyle m_logTextStyle;

	void Awake() {
		m_bShowDebugWindow = false;
		m_debugWndRect = new Rect(150, 10, 500, 410);
		m_debugWndID = 1;

		m_groupRect = new Rect(0,30,490, 360);
		m_toolBarIndex = 0;
		m_scrollOffset = new Vector2(0, 0);
		m_scrollViewRect = new Rect(10, 20, 480, 310);
		m_msgTextRect = new Rect(0, 0, 460, 0);
        m_clearLogRect = new Rect(10, 340, 60, 20);
        
        // Called last, so overrides can read or adjust the rectangles set above.
        initGUI();
    }

    public void toggle()
    {
        m_bShowDebugWindow = !m_bShowDebugWindow;
    }

	protected virtual void initGUI() {
		
	}

    protected virtual void drawOtherContents() {
    }

    protected virtual void drawInfoOnScreen()
    {
    }

	void OnGUI() {
		if (m_bShowDebugWindow) {
			// GUI.Window returns the rectangle after any drag, and storing it keeps the window
			// where it was dropped.
			m_debugWndRect = GUI.Window(m_debugWndID, m_debugWndRect, debugWindowFunc, "DebugWindow");
		}
		drawInfoOnScreen();
	}

	void debugWindowFunc(int windowID) {
		m_toolBarIndex = GUI.Toolbar(m_toolbarRect, m_toolBarIndex, m_toolbarTitles);
		GUI.BeginGroup(m_groupRect);
		if (m_toolBarIndex == 0) {
			showLog();
		} else {			
			drawOtherContents();
		}
		GUI.EndGroup();
		// Called after the other controls, so the rest of the window acts as the drag handle
		// without taking their input.
		GUI.DragWindow();
	}
	
	private void showLog() {
		// Built on the first draw and then reused; it copies GameKernalObjects.dynamicTextStyle
		// and changes only the colour and wrapping.
		if (m_logTextStyle == null) {
            m_logTextStyle = new GUIStyle(GameKernalObjects.dynamicTextStyle);
			m_logTextStyle.normal.textColor = Color.yellow;
		    m_logTextStyle.wordWrap = true;
        }
        string msg = DebugMsg.instance.getMessage();
        // Measuring at the fixed width makes the content rectangle as tall as the wrapped text,
        // e.g. text needing 900 pixels gives a 900-high rectangle, which scrolls inside the
        // 310-high view.
        float height = m_logTextStyle.CalcHeight(new GUIContent(msg), m_msgTextRect.width);
        m_msgTextRect.height = height;

		m_scrollOffset = GUI.BeginScrollView(m_scrollViewRect, m_scrollOffset, m_msgTextRect, false, false);
		GUI.TextArea(m_msgTextRect, msg, m_logTextStyle);
		GUI.EndScrollView();
		if (GUI.Button(m_clearLogRect, "clearlog")) {
			DebugMsg.instance.reset();
		}
	}
	
	private void showBulletBuy() {
	}
}
