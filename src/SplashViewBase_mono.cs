using UnityEngine;

// The loading screen shown while the client starts. startSplash loads its materials; on the next frame (once the starting
// object's Awake is over) the listener hears onsplashLoaded. After SPLASH_TIME seconds splashTimeout turns true and the
// listener hears onsplashTimeout once. Subclasses draw it: drawSplashView runs in OnGUI while the splash is up.
public class SplashViewBase_mono : MonoBehaviour
{
	// The time the splash stays at least (SplashViewImpl_mono's bar fills over it).
	public const float SPLASH_TIME = 5f;

	private ISplashViewStateListener m_listener;
	private bool m_loaded;
	private bool m_timeout;
	private float m_elapsed;

	public bool splashTimeout
	{
		get { return m_timeout; }
	}

	protected virtual void Awake()
	{
	}

	public void startSplash(ISplashViewStateListener listener)
	{
		m_listener = listener;
		loadSplashMaterials();
	}

	protected virtual void Update()
	{
		if (m_listener == null)
		{
			return;
		}
		if (!m_loaded)
		{
			m_loaded = true;
			m_listener.onsplashLoaded();
			return;
		}
		if (!m_timeout)
		{
			m_elapsed += Time.deltaTime;
			if (m_elapsed >= SPLASH_TIME)
			{
				m_timeout = true;
				m_listener.onsplashTimeout();
			}
		}
	}

	protected virtual void OnGUI()
	{
		if (m_loaded)
		{
			drawSplashView();
		}
	}

	protected virtual void OnDestroy()
	{
		destroySplashMaterials();
	}

	protected virtual void loadSplashMaterials()
	{
	}

	protected virtual void drawSplashView()
	{
	}

	protected virtual void destroySplashMaterials()
	{
	}
}
