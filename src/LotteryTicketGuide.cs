/*
 * Runs a one-time guide for the lottery ticket screen on the object named "lotteryGuide(plane)".
 * Start loads two atlases and shows a shaded lock; clicking the shade starts a timed chain: the
 * lock animates, a first tip appears for 2 s, then two blinking marks and a second tip appear, and
 * an automatic scrape follows 10 s later unless guideScrapeLottery runs first. Other code then
 * calls showCongratulate, which shows closing tips and a complete button that onBtnCompleteClick
 * answers, or that fires by itself after 15 s. Update pauses the pending automatic step while the
 * handsel game or forest party shows and restarts it with its full delay afterwards.
 */
using UnityEngine;

public class LotteryTicketGuide : MonoBehaviour,IGameInfoSubscriber
{
    private GameObject m_lotteryGuideTopPlane;
	private UIAtlas m_lotteryGuideAtlas;
	private UIAtlas m_openLockGuideAni;
	
	private BoxCollider 		m_shade;			// shade for guide
	private GameObject			m_openLockAni;		// lottery ticket open lock ani
	private BoxCollider 		m_tip0;				// first operation tip sprite
	private TweenAlpha 			m_mark1Alpha;		// mark1 alpha
	private TweenAlpha 			m_mark2Alpha;		// mark2 alpha
	private TweenAlpha 			m_tip1Alpha;		// second operation tip sprite
	
	/// <summary>
	/// True before the guide starts and after it completes; false only while the guide runs, from
	/// the key click until completion.
	/// </summary>
	private bool				m_isGuideOver = true;
	
	private int					m_index;			// which delayed call to restart after leaving handsel
	
	/// <summary>
	/// True from showCongratulate until onBtnCompleteClick.
	/// </summary>
	private bool 				m_isCongratulate;
	
	private static LotteryTicketGuide m_instance;
    public static LotteryTicketGuide instance
    {
        get
        {
            return LotteryTicketGuide.m_instance;
        }
    }
	
	public LotteryTicketGuide()
	{}

    public bool GuideOver
    {
        get
        {
			return m_isGuideOver;
        }
    }
	
	public bool GuideCongratulate
    {
        get
        {
			return m_isCongratulate;
        }
    }
	
    /// <summary>
    /// Required by IGameInfoSubscriber; game info changes are ignored.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    { }
	
	private void Awake()
	{
		m_instance = this;
	}
	
	private void Start()
    {
        m_lotteryGuideTopPlane = GameObject.Find("lotteryGuide(plane)");
		// Each early return skips createLock, so the guide never appears if the plane or an atlas
		// is missing.
		if(null == m_lotteryGuideTopPlane)
		{
			Debug.LogError("Error : lotteryGuide(plane) is not find ---JD");
			return;
		}
		
		m_lotteryGuideAtlas = SpriteAtlasManager.instance.getAtlas(227);
		if (null == m_lotteryGuideAtlas) 
		{
			Debug.LogError("Error : m_lotteryGuideAtlas is NULL ---JD");
			return;
		}
		
		m_openLockGuideAni = SpriteAtlasManager.instance.getAtlas(228);
		if (null == m_openLockGuideAni) 
		{
			Debug.LogError("Error : m_openLockGuideAni is NULL ---JD");
			return;
		}
		
		createLock();
    }
	
	private void Update()
	{
		// Enter runs before leave each frame; their conditions exclude each other, so at most one
		// acts per frame.
		disposeEnterHandsel();
		disposeLeaveHandsel();
	}
	
	private void createLock()
	{
		// The shade gets a collider and a click handler, so a click anywhere on it starts the
		// guide through createKey.
		m_shade = NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"shade",m_lotteryGuideAtlas,"shade",new Vector3(193.0f,155.0f,1.0f),new Vector3(0.0f,0.0f,0.0f),UIWidget.Pivot.Center,false).AddComponent<BoxCollider>();
		m_shade.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target) { createKey(); };
		m_openLockAni = NGUIComponentFactory.createSpriteAni(m_lotteryGuideTopPlane,"lockAni1",new Vector3(210.0f,178.0f,1.0f),new Vector3(0.0f,-12.0f,-1.0f),m_openLockGuideAni,0,false,UIWidget.Pivot.Center,true,UISpriteAnimation.AniMode.Sequence);
	}
	
	// 点击钥匙
	public void createKey()
	{
		// Marks the guide as running, then sets the lock animation to 9 frames per second and
		// schedules afterOpenLock 1 second later.
		m_isGuideOver = false;
		LotteryTicketBehaviour_mono.instance.resetNextTopPlane();
		m_openLockAni.GetComponent<UISpriteAnimation>().framesPerSecond = 9;
		Invoke("afterOpenLock",1.0f);
	}
	
	private void afterOpenLock()
	{
		// Both the lock and the shade are removed before the first tip, so the shade cannot be
		// clicked again.
		Destroy(m_openLockAni);
		m_openLockAni = null;
		Destroy(m_shade.gameObject);
		m_shade = null;
		showFirstTip();
	}
	
	private void showFirstTip()
	{
		m_tip0 = NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"tip0",m_lotteryGuideAtlas,"tip0",new Vector3(193.0f,155.0f,1.0f),new Vector3(0.0f,0.0f,0.0f),UIWidget.Pivot.Center,false).AddComponent<BoxCollider>();
		// The first tip stays 2 seconds before afterShowFirstTip replaces it with the marks.
		Invoke("afterShowFirstTip",2.0f);
	}
	
	private void afterShowFirstTip()
	{
		Destroy(m_tip0.gameObject);
		m_tip0 = null;
		createMark();
	}
	
	private void createMark()
	{

		GameObject markObj = NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"mark1",m_lotteryGuideAtlas,"mark1",new Vector3(118.0f,42.0f,1.0f),new Vector3(-40.0f,-33.0f,0.0f),UIWidget.Pivot.Center,false);
		m_mark1Alpha = markObj.AddComponent<TweenAlpha>();
		m_mark1Alpha.from = 1.0f;
		m_mark1Alpha.to = 0.5f;
		m_mark1Alpha.duration = 0.5f;
		// Mark1 uses onFinished and only resets after swapping, while mark2 below uses
		// onFinishedAndDisabled and replays after each swap.
		m_mark1Alpha.onFinished = onMark1AlphaFinished;
		
		markObj = NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"mark2",m_lotteryGuideAtlas,"mark2",new Vector3(198.0f,106.0f,1.0f),new Vector3(0.0f,23.0f,0.0f),UIWidget.Pivot.Center,false);
		m_mark2Alpha = markObj.AddComponent<TweenAlpha>();
		m_mark2Alpha.from = 1.0f;
		m_mark2Alpha.to = 0.5f;
		m_mark2Alpha.duration = 0.5f;
		m_mark2Alpha.onFinishedAndDisabled = onMark2AlphaFinished;
		
		m_tip1Alpha = NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"tip1",m_lotteryGuideAtlas,"tip1",new Vector3(163.0f,133.0f,1.0f),new Vector3(0.0f,108.0f,0.0f),UIWidget.Pivot.Center,false).AddComponent<TweenAlpha>();
		m_tip1Alpha.from = 0.0f;
		m_tip1Alpha.to = 1.0f;
		m_tip1Alpha.duration = 0.5f;
		
		// Starts the 10 second wait for the automatic scrape; disposeEnterHandsel may cancel and
		// later restart it.
		Invoke("createAutoScrapeLottery",10.0f);
	}

	
	private void onMark1AlphaFinished(UITweener tween)
	{
		// Swapping from and to makes the mark blink: 1 to 0.5, then 0.5 to 1, each 0.5 s, so one
		// full blink takes 1 s. The exact float comparison holds because only the literals 1.0 and
		// 0.5 are ever assigned.
		if(m_mark1Alpha.from == 1.0f)
		{
			m_mark1Alpha.from = 0.5f;
			m_mark1Alpha.to = 1.0f;
		}
		else
		{
			m_mark1Alpha.from = 1.0f;
			m_mark1Alpha.to = 0.5f;
		}
		m_mark1Alpha.Reset();
	}
	
	private void onMark2AlphaFinished(UITweener tween)
	{
		if(m_mark2Alpha.from == 1.0f)
		{
			m_mark2Alpha.from = 0.5f;
			m_mark2Alpha.to = 1.0f;
		}
		else
		{
			m_mark2Alpha.from = 1.0f;
			m_mark2Alpha.to = 0.5f;
		}
		m_mark2Alpha.Reset();
		m_mark2Alpha.Play(true);
	}
	
	private void createAutoScrapeLottery()
	{
		// Reverses tip1 to fade out and hides it when done, then presses the one-button scrape for
		// the player.
		m_tip1Alpha.from = 1.0f;
		m_tip1Alpha.to = 0.0f;
		m_tip1Alpha.onFinishedAndDisabled = onAlphaFinished;
		m_tip1Alpha.Reset();
		m_tip1Alpha.Play(true);
		LotteryTicketBehaviour_mono.instance.btnOneButtonClick();
		Debug.Log("Log : LotteryTicketGuide : createAutoScrapeLottery()");
	}
	
	public void guideScrapeLottery()
	{
		// Cancels the pending automatic scrape so the player's own scrape does not get a second
		// one.
		if(IsInvoking("createAutoScrapeLottery"))
		{
			CancelInvoke("createAutoScrapeLottery");
		}
		
		m_tip1Alpha.from = 1.0f;
		m_tip1Alpha.to = 0.0f;
		m_tip1Alpha.onFinishedAndDisabled = onAlphaFinished;
		m_tip1Alpha.Reset();
		m_tip1Alpha.Play(true);
		LotteryTicketResult_mono.instance.createLotteryScrapeArea();
		Debug.Log("Log : LotteryTicketGuide : guideScrapeLottery()");
		
	}
	
	private void onAlphaFinished(UITweener tween)
	{
		// Hides the faded object rather than destroying it; it is removed with the plane at
		// completion.
		TweenAlpha temp = tween as TweenAlpha;
		if(null != temp)
		{
			temp.gameObject.SetActive(false);	
		}
	}
	
	public void showCongratulate()
	{
		m_isCongratulate = true;
		LotteryTicketBehaviour_mono.instance.resetNextTopPlane();
		// The blinking marks are hidden before the closing tips and the complete button appear.
		m_mark1Alpha.gameObject.SetActive(false);
		m_mark2Alpha.gameObject.SetActive(false);
		NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"tip2",m_lotteryGuideAtlas,"tip2",new Vector3(160.0f,99.0f,1.0f),new Vector3(0.0f,160.0f,0.0f),UIWidget.Pivot.Center,false).AddComponent<TweenAlpha>();
		NGUIComponentFactory.createSprite<UISprite>(m_lotteryGuideTopPlane,"tip3",m_lotteryGuideAtlas,"tip3",new Vector3(149.0f,125.0f,1.0f),new Vector3(-95.0f,51.0f,0.0f),UIWidget.Pivot.Center,false).AddComponent<TweenAlpha>();
		NGUIComponentFactory.createImageButton(m_lotteryGuideTopPlane,"btnComplete",m_lotteryGuideAtlas,"btnComplete1","btnComplete2","btnComplete3",new Vector3(95.0f,47.0f,1.0f),new Vector3(-132.0f,-20.0f,0.0f),null,null,true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			this.onBtnCompleteClick();
		};
		// Completes the guide on its own after 15 seconds if the button is not pressed.
		Invoke("onBtnCompleteClick",15.0f);
	}

	public void onBtnCompleteClick()
	{
		// Cancelling here keeps a button click from being followed by the timed call as well.
		if(IsInvoking("onBtnCompleteClick"))
		{
			CancelInvoke("onBtnCompleteClick");
		}
		m_isCongratulate = false;
		m_isGuideOver = true;
		// Destroying the plane removes the guide objects created on it; since Start and createLock
		// are not run again, the guide does not reappear.
		Destroy(m_lotteryGuideTopPlane);
		m_lotteryGuideTopPlane = null;
	}
	
	private void disposeEnterHandsel()
	{
		// Only the first pending call found is cancelled and recorded: 1 for the automatic scrape,
		// 2 for the automatic completion.
		if(LoadHandselGame.s_IsEnable||ForestPartyManager.instance.IsShow)
		{
			if(IsInvoking("createAutoScrapeLottery"))
			{
				CancelInvoke("createAutoScrapeLottery");
				m_index = 1;
				return;
			}
			else if(IsInvoking("onBtnCompleteClick"))
			{
				CancelInvoke("onBtnCompleteClick");
				m_index = 2;
				return;
			}
		}
	}
	
	private void disposeLeaveHandsel()
	{
		if(!LoadHandselGame.s_IsEnable && !ForestPartyManager.instance.IsShow)
		{
			// The restarted call gets its full delay again, not the time it had left: an automatic
			// scrape scheduled at 0 s, paused at 6 s and resumed at 20 s fires at 30 s.
			if(m_index == 1)
			{
				Invoke("createAutoScrapeLottery",10);
			}
			else if(m_index == 2)
			{
				Invoke("onBtnCompleteClick",15);
			}
			// Reset on every frame outside handsel, so a recorded call is restarted only once.
			m_index = 0;
		}
	}

}
