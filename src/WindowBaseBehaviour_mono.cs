using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Base of the game's windows. A window registers itself with the GUI manager under its id, loads the resources that the
// top-element config lists for it and stays hidden until shown; it builds itself (windowResLoadComplete) when it is first
// shown, so that it reads the room and the local player as they are then. A hidden window
// keeps its own object active, so its scripts still run (the team event opens itself from its Update); the children that
// were showing are put away, and come back on show.
// show(): children back, onWindowShowBefore, onFirstShow the first time, onShow, the fade, onWindowShowAfter.
// hide(): onWindowHideBefore, onHide, the fade, onWindowHideAfter, children away.
// A show or hide asked for before the window is built applies once it is.
public abstract class WindowBaseBehaviour_mono : GameBehaviour
{
	// The theme whose resources the windows load.
	private const int THEME_ID = 0;

	private ObjectFading m_fading;
	private bool m_loaded;
	private bool m_built;
	private bool m_hide = true;
	private bool m_firstShow = true;
	private List<GameObject> m_childrenAway;

	protected abstract int windowID { get; }

	protected override void Awake()
	{
		base.Awake();
		if (gameObject.GetComponent<UIAnchor>() == null)
		{
			gameObject.AddComponent<UIAnchor>();
		}
		m_fading = gameObject.AddComponent<ObjectFading>();
		m_fading.onShowBefore = fadingShowBefore;
		m_fading.onShowAfter = fadingShowAfter;
		m_fading.onHideBefore = fadingHideBefore;
		m_fading.onHideAfter = fadingHideAfter;
		GameKernalObjects.guiManager.addWindow(windowID, this);

		ArrayList assets = GameKernalObjects.guiManager.getWindowAssets(windowID, THEME_ID);
		BatchResourceLoader loader = gameObject.AddComponent<BatchResourceLoader>();
		loader.resourceManager = GameKernalObjects.resourceManager;
		loader.startLoad(assets ?? new ArrayList(), new ResSubscriber(this, loader));
	}

	// Builds the window; it runs on the active window at its first show, once its resources have loaded.
	protected virtual void windowResLoadComplete()
	{
	}

	private void resLoaded()
	{
		m_loaded = true;
		if (m_hide)
		{
			putChildrenAway();
		}
		else
		{
			doShow();
		}
	}

	public void show()
	{
		if (m_hide)
		{
			m_hide = false;
			if (m_loaded)
			{
				doShow();
			}
		}
	}

	public void hide()
	{
		if (!m_hide)
		{
			m_hide = true;
			if (m_built)
			{
				m_fading.hide();
			}
		}
	}

	public void toggle()
	{
		if (m_hide)
		{
			show();
		}
		else
		{
			hide();
		}
	}

	public bool isHide()
	{
		return m_hide;
	}

	private void doShow()
	{
		if (!m_built)
		{
			windowResLoadComplete();
			m_built = true;
		}
		if (m_childrenAway != null)
		{
			foreach (GameObject child in m_childrenAway)
			{
				if (child != null)
				{
					child.SetActive(true);
				}
			}
			m_childrenAway = null;
		}
		m_fading.show();
	}

	private void putChildrenAway()
	{
		if (m_childrenAway != null)
		{
			return;
		}
		m_childrenAway = new List<GameObject>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				m_childrenAway.Add(child.gameObject);
				child.gameObject.SetActive(false);
			}
		}
	}

	private void fadingShowBefore(ObjectFading fading)
	{
		onWindowShowBefore(fading);
		if (m_firstShow)
		{
			m_firstShow = false;
			onFirstShow();
		}
		onShow();
	}

	private void fadingShowAfter(ObjectFading fading)
	{
		onWindowShowAfter(fading);
	}

	private void fadingHideBefore(ObjectFading fading)
	{
		onWindowHideBefore(fading);
		onHide();
	}

	private void fadingHideAfter(ObjectFading fading)
	{
		onWindowHideAfter(fading);
		if (m_hide)
		{
			putChildrenAway();
		}
	}

	protected virtual void onWindowShowBefore(ObjectFading fading)
	{
	}

	protected virtual void onWindowShowAfter(ObjectFading fading)
	{
	}

	protected virtual void onWindowHideBefore(ObjectFading fading)
	{
	}

	protected virtual void onWindowHideAfter(ObjectFading fading)
	{
	}

	protected virtual void onFirstShow()
	{
	}

	protected virtual void onShow()
	{
	}

	protected virtual void onHide()
	{
	}

	private class ResSubscriber : IBatchResourceLoadSubscriber
	{
		private WindowBaseBehaviour_mono m_window;
		private BatchResourceLoader m_loader;

		public ResSubscriber(WindowBaseBehaviour_mono window, BatchResourceLoader loader)
		{
			m_window = window;
			m_loader = loader;
		}

		public void batchStart()
		{
		}

		// The window is then never built.
		public void batchError(string error)
		{
			Debug.LogError("window " + m_window.windowID + " resources: " + error);
		}

		public void batchComplete()
		{
			Object.Destroy(m_loader);
			// A window destroyed meanwhile is not built.
			if (m_window != null)
			{
				m_window.resLoaded();
			}
		}
	}
}
