/*
 * Shows and hides its GameObject with a paired alpha and scale tween. Awake finds or adds a
 * TweenAlpha and a TweenScale and routes both finish callbacks to __fadingCompleteHandler. Hiding
 * plays them forward, which for added tweens goes from opaque at 1x to transparent at 3x; showing
 * activates the object and plays them in reverse. Only after both tweens have finished does it
 * deactivate a hidden object and call the completion handler with the new state. m_showing flips
 * when each fade starts, so showing reports the target state during a fade.
 */
using UnityEngine;

public delegate void windowFadingComplete(bool showing);

public class FadingEffect_mono : MonoBehaviour {

	/// <summary>
	/// Starts false even if the object is active, so hide() does nothing until show() has run once.
	/// </summary>
	private bool m_showing;
	/// <summary>
	/// Reset when each fade starts and set by each tween's finish callback; completion waits for
	/// both.
	/// </summary>
	private bool m_alphaTweenFinished;
	private bool m_scaleTweenFinished;
	private windowFadingComplete m_fadingCompleteHandler;
	
	private TweenAlpha		m_tweenAlphaFadingOut;
	private TweenScale		m_tweenScaleFadingOut;
	
	void Awake()
	{
		m_showing = false;
		m_alphaTweenFinished = false;
		m_scaleTweenFinished = false;
		
		m_tweenAlphaFadingOut = null;
		m_tweenScaleFadingOut = null;
		
		m_fadingCompleteHandler = null;
		checkTween();
	}
	
	/// <summary>
	/// Also destroys tweens that were found already on the object, not just those added here.
	/// </summary>
	void OnDestroy()
	{
		if( m_tweenAlphaFadingOut != null )
		{
			GameObject.Destroy(m_tweenAlphaFadingOut);
		}
		if( m_tweenScaleFadingOut != null )
		{
			GameObject.Destroy(m_tweenScaleFadingOut);
		}
	}
	
	public windowFadingComplete windowFadingCompleteHandler{set{ m_fadingCompleteHandler = value;}}
	
	public void show()
	{
		if( m_showing ) return;
		startFading();
	}
	
	public void hide()
	{
		if( !m_showing ) return;
		startFading();
	}
	
	/// <summary>
	/// Toggles without checking state. show() and hide() filter out calls that would not change it.
	/// </summary>
	public void startFading()
	{
		m_alphaTweenFinished = false;
		m_scaleTweenFinished = false;
		
		if( m_showing )
		{
			m_tweenAlphaFadingOut.Play(true);
			m_tweenScaleFadingOut.Play(true);
		}
		else
		{
			// Tweens only advance on an active object, so the object is activated before the
			// reverse play starts.
			NGUITools.SetActive(gameObject, true);
			m_tweenAlphaFadingOut.playReverse();
			m_tweenScaleFadingOut.playReverse();
		}
		
		m_showing = !m_showing;
	}
	
	/// <summary>
	/// Invoked by name through callWhenFinished on eventReceiver, once per tween. The sender tells
	/// which tween has finished.
	/// </summary>
	private void __fadingCompleteHandler(UITweener tweener)
	{
		if( tweener == m_tweenAlphaFadingOut )
		{
			m_alphaTweenFinished = true;
		}
		else if( tweener == m_tweenScaleFadingOut )
		{
			m_scaleTweenFinished = true;
		}
		
		if( m_alphaTweenFinished && m_scaleTweenFinished )
		{
			// Deactivating only after both tweens end lets the fade-out be seen.
			if( !m_showing )
			{
				NGUITools.SetActive(gameObject, false);
			}
			if( m_fadingCompleteHandler != null )
			{
				m_fadingCompleteHandler(m_showing);
			}
		}
	}
	
	public bool showing{get { return m_showing;}}

	private void checkTween()
	{
		checkTweenAlpha();
		checkTweenScale();
	}
	
	private void checkTweenAlpha()
	{
		if( m_tweenAlphaFadingOut == null )
		{
			// An existing TweenAlpha is reused with no duration or range set, so its own settings
			// decide the fade; it still reports to __fadingCompleteHandler.
			m_tweenAlphaFadingOut = gameObject.GetComponent<TweenAlpha>();
			if( m_tweenAlphaFadingOut == null )
			{
				m_tweenAlphaFadingOut = gameObject.AddComponent<TweenAlpha>();
				// Added tweens run once over 0.5 s and start disabled, so nothing plays until a
				// fade begins.
				m_tweenAlphaFadingOut.style = UITweener.Style.Once;
				m_tweenAlphaFadingOut.ignoreTimeScale = false;
				m_tweenAlphaFadingOut.duration = 0.5f;
				m_tweenAlphaFadingOut.method = UITweener.Method.EaseInOut;
				m_tweenAlphaFadingOut.from = 1f;
				m_tweenAlphaFadingOut.to = 0;
				m_tweenAlphaFadingOut.enabled = false;
			}
			m_tweenAlphaFadingOut.eventReceiver = gameObject;
			m_tweenAlphaFadingOut.callWhenFinished = "__fadingCompleteHandler";
		}
	}
	
	private void checkTweenScale()
	{
		if( m_tweenScaleFadingOut == null )
		{
			m_tweenScaleFadingOut = gameObject.GetComponent<TweenScale>();
			if( m_tweenScaleFadingOut == null )
			{
				m_tweenScaleFadingOut = gameObject.AddComponent<TweenScale>();
				m_tweenScaleFadingOut.style = UITweener.Style.Once;
				m_tweenScaleFadingOut.ignoreTimeScale = false;
				m_tweenScaleFadingOut.duration = 0.5f;
				m_tweenScaleFadingOut.from = new Vector3(1,1,1);
				// While fading out, the object grows to 3x in x and y, and z is unchanged.
				m_tweenScaleFadingOut.to = new Vector3(3,3,1);
				m_tweenScaleFadingOut.method = UITweener.Method.BounceOut;
				m_tweenScaleFadingOut.enabled = false;
			}
			m_tweenScaleFadingOut.eventReceiver = gameObject;
			m_tweenScaleFadingOut.callWhenFinished = "__fadingCompleteHandler";
		}
	}
}
