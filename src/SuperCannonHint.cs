/*
 * Shows the super cannon hint. OnInit builds a hidden panel with a looping aperture sprite, a
 * foreground label, a zooming centre sprite with two sprite animations, and a countdown digit.
 * OnEnter activates the panel and starts coroutines by name: appear, then stay one second later,
 * then disAppear, which hides the panel and calls the manager's CurHintFinished. Meanwhile
 * superCannonLastTimeTip counts digits down near the end. A force stop, or the weapon changing,
 * cuts the hint short through wait.
 */
using UnityEngine;
using System.Collections;

public class SuperCannonHint : Ihint 
{
	GameObject		m_cannonPanel	= null;
	public GameObject m_background = null;
	public GameObject m_foreground = null;
	GameObject		m_hintPanel 		= null;

	TweenAlpha m_bgFading;
	TweenAlpha m_foreFading;
	TweenScale m_bgScale;
	
	SmallGameHintMgr m_mgr = null;
	float m_stayTime;
	/// <summary>
	/// True whenever no hint is running: OnInit and disAppear set it, and OnEnter clears it. It
	/// ends the aperture loop and makes OnForceStop only log a warning once the hint has finished.
	/// </summary>
	bool m_isFinish = false;

	private GameObject	m_midSprite;
	private TweenScale	m_midTweenScale;
	private TweenEulerAngles m_midTweenAngle;
	private TweenAlpha	m_midTweenAlpha;

	private TweenAlpha	m_daoShuFading;
	private TweenScale	m_daoShuScale;

	DynamicPlayAni_mono	m_xAni;
	DynamicPlayAni_mono m_starAni;

    private GameObject	m_cannonPanel2;

	/// <summary>
	/// The digit the countdown shows next. It is reset to 4 each time the countdown starts and
	/// decremented after each digit.
	/// </summary>
	private int m_SuperCannonLastTimeNum  = 4;
	public override void SetSprite(string bgName,string foreName,UIAtlas atlas)
	{

	}
	
	public override void OnInit(MonoBehaviour mgr)
	{	

		m_mgr = (SmallGameHintMgr)mgr;

		m_hintPanel = NGUIPanelObjects.s_hintPanel;
		m_cannonPanel = NGUIComponentFactory.createPanel(m_hintPanel,"cannonPanel",new Vector3(0,100,11),false);
		m_background = NGUIComponentFactory.createSprite<UISprite>(m_cannonPanel,"yellow_aperture"
		   										,GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "yellow_aperture",new Vector3((-(Screen.width-220)/2),-30,0),UIWidget.Pivot.Center,true);
		m_bgFading = m_background.AddComponent<TweenAlpha>();
		m_bgFading.from = 1.0f;
		m_bgFading.to = 0.0f;
            
		// The aperture loops: each time its fade finishes, onBgAlphaFinished restarts the scale
		// and fade until the hint is finished.
		m_bgFading.onFinishedAndDisabled = onBgAlphaFinished;
		
		m_bgScale = m_background.AddComponent<TweenScale>();
		m_bgScale.duration = 1.0f;
		m_bgScale.from = new Vector3(0f, 0f , 0f);
		m_bgScale.to = new Vector3(300f, 300f, 0f);

        m_foreground = NGUIComponentFactory.createSprite<UISprite>(m_cannonPanel, "ene_dp"
                                                        , GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "get_super canon", new Vector3(83.5f, 95.5f, 1), new Vector3((-(Screen.width - 220) / 2), -30.0f, 0.0f), UIWidget.Pivot.Center, false);
		m_foreFading = m_foreground.AddComponent<TweenAlpha>();
		m_foreFading.from = 0.0f;
		m_foreFading.to = 1.0f;

		m_cannonPanel2 = NGUIComponentFactory.createPanel(m_cannonPanel,"cannonPanel2",Vector3.zero,false);

		m_midTweenAlpha = m_cannonPanel2.AddComponent<TweenAlpha>();
		m_midTweenAlpha.from = 1;
		m_midTweenAlpha.to = 0;
		m_midTweenScale = m_cannonPanel2.AddComponent<TweenScale>();
		m_midTweenScale.from = Vector3.zero;
		m_midTweenScale.to = Vector3.one;
		m_midTweenScale.duration = 1f;
		// When the centre panel's zoom finishes, waitToFadeMidHint fades it out one second later.
		m_midTweenScale.onFinishedAndDisabled = onMidRotFinished;
		m_midSprite = NGUIComponentFactory.createSprite<UISprite>(m_cannonPanel2,"get_super canon"
           											,GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "get_super canon",Vector3.zero,UIWidget.Pivot.Center,true);

		NGUIComponentFactory.createSpriteAni(m_cannonPanel2,"xAni01", new Vector3(371, 403, 1), new Vector3(0f,0f,1f)
		                                     , SpriteAtlasManager.instance.getAtlas(272), 10, true, UIWidget.Pivot.Center
			                             , true, UISpriteAnimation.AniMode.Sequence);
        NGUIComponentFactory.createSpriteAni(m_cannonPanel2, "starAni01", new Vector3(371, 403, 1), new Vector3(0f,0f,-1f)
                                     , SpriteAtlasManager.instance.getAtlas(271), 7, true, UIWidget.Pivot.Center, 
                                       true, UISpriteAnimation.AniMode.Sequence);

		this.createSuperCannonTip ();
		this.m_cannonPanel.SetActive(false);
		// Starts as finished, so a force stop before the first OnEnter only logs a warning.
		this.m_isFinish = true;
	}
	
	
	public override void OnForceStop()
	{
		if (m_isFinish == false)
		{
			// Coroutines are started by name so that wait and disAppear can stop them by name.
			StartCoroutine("wait");
		}
		else
		{
			Debug.LogWarning("had finished.");
		}
	}
	
	/// <summary>
	/// time is the whole stay. appear waits 1 s, then stay waits time - 2 and then 1 more, so time
	/// = 10 gives 1 + 8 + 1 = 10 s before disAppear.
	/// </summary>
	public override void OnEnter(float time = 1.0f)
	{
		m_stayTime = time;
		m_cannonPanel.SetActive(true);
		StartCoroutine("appear");
		m_isFinish = false;

        // The game tip appears only while the config flag is set; clearing the flag keeps later
        // entries from showing it again.
        if (TipsConfig.instance.mFtSgCountdown)
        {
            TipsConfig.instance.mFtSgCountdown = false;
            GameTips.instance.Show(GameTips.GameTips_E.FtSgCountDown, NGUIPanelObjects.s_centerPanel
                                    , new Vector3(-387.5037f, -26.676f, -0.5f), 7.0f);
        }

    }

	IEnumerator appear()
	{
		m_bgFading.Reset();
		m_bgFading.Play(true);
		m_foreFading.Reset();
		m_foreFading.Play(true);
		
		m_bgScale.Reset();
		m_bgScale.Play(true);

		m_midTweenScale.Reset();
		m_midTweenScale.Play(true);
		// The centre panel starts fully opaque with its fade tween disabled, so only the zoom
		// plays until onMidRotFinished starts the fade.
		m_midTweenAlpha.alpha = 1;
		m_midTweenAlpha.enabled = false;

		StartCoroutine("superCannonLastTimeTip");

		yield return new WaitForSeconds(1f);

		StartCoroutine("stay");
	}
	
	IEnumerator stay()
	{
		yield return new WaitForSeconds(m_stayTime - 2);

		m_foreFading.from = 1;
		m_foreFading.to = 0;
		m_foreFading.Reset();
		m_foreFading.Play(true);

		yield return new WaitForSeconds(1f);

		StartCoroutine("disAppear");
	}
	
	/// <summary>
	/// Restores the foreground tween to 0 → 1 for the next appear, stops the countdown, and reports
	/// to the manager, which may start the next hint straight away.
	/// </summary>
	IEnumerator disAppear()
	{
		m_isFinish = true;
		m_foreFading.from = 0;
		m_foreFading.to = 1;
		StopCoroutine("superCannonLastTimeTip");
		m_cannonPanel.SetActive(false);
		m_mgr.CurHintFinished();
		yield return 0;
	}
	
	/// <summary>
	/// Early end: stops appear and stay, hides the aperture, fades the foreground out over one
	/// second, then runs disAppear. The countdown keeps running until disAppear stops it.
	/// </summary>
	IEnumerator wait()
	{
		StopCoroutine("appear");
		StopCoroutine("stay");
		m_bgScale.enabled = false;
		m_bgFading.enabled = false;
		m_bgFading.alpha  = 0;
		m_foreFading.from = 1;
		m_foreFading.to = 0;
		m_foreFading.Reset();
		m_foreFading.Play(true);
		yield return new WaitForSeconds(1);
		StartCoroutine("disAppear");
	}

	private void onMidRotFinished(UITweener tween)
	{
		StartCoroutine("waitToFadeMidHint");
	}

	IEnumerator waitToFadeMidHint()
	{
		yield return new WaitForSeconds(1);

		m_midTweenAlpha.Reset();
		m_midTweenAlpha.Play(true);
	}
	
	void onBgAlphaFinished(UITweener tween)
	{
		if (m_isFinish)
			return;

		// Each loop checks the weapon; once it is no longer the super cannon, the hint ends
		// through OnForceStop.
		if (WeaponManager.GetCurWeapon() != Weapon_E.SUPER_CANNON)
		{
			this.OnForceStop();
			return;
		}

		m_bgScale.enabled = true;
		m_bgScale.Reset();
		m_bgScale.Play(true);
		
		m_bgFading.enabled = true;
		m_bgFading.Reset();
		m_bgFading.Play(true);
	}

	private void createSuperCannonTip()
	{
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
		if(null == atlas)
		{
            Debug.LogError("create SuperCannonTip is failure!");
			return;
		}
		// The digit starts hidden at the aperture's x, computed here with float division: a width
		// of 1281 gives -530.5, where the integer math used for the aperture gives -530.
		GameObject daoShu = NGUIComponentFactory.createSprite<UISprite>(m_cannonPanel
                                , "DaoShu",atlas, "0", new Vector3(35f,43f,1f)
		                                , new Vector3(-(Screen.width-220)/2f, -30,-0.3f), UIWidget.Pivot.Center,false);
		this.m_daoShuFading = daoShu.AddComponent<TweenAlpha>();
		this.m_daoShuScale = daoShu.AddComponent<TweenScale>();
		this.m_daoShuFading.from = 0.0f;
		this.m_daoShuFading.to = 1.0f;
		this.m_daoShuFading.duration = 0.2f;
		this.m_daoShuScale.from = new Vector3(35f,43f,1f) * 0.8f;
		this.m_daoShuScale.to = new Vector3(35f,43f,1f) * 1.5f;
		this.m_daoShuScale.duration = 0.2f;
		daoShu.SetActive(false);
	}

	/// <summary>
	/// Shows one digit: it fades in and grows from 0.8 to 1.5 times base size in 0.2 s, then
	/// onScaleFinished1 fades it to 0.1 alpha and shrinks it to base size over 0.8 s, filling the
	/// one-second step.
	/// </summary>
	private void appearSuperCannonLastTimeTip()
	{
		// audio
		AudioManager.instance.PlayAudio("daoshu.ogg",0f,false,0f, false);
		this.m_daoShuFading.gameObject.SetActive(true);
		this.m_daoShuFading.gameObject.GetComponent<UISprite>().alpha = 0;
		this.m_daoShuFading.gameObject.GetComponent<UISprite>().spriteName = m_SuperCannonLastTimeNum.ToString();
        this.m_daoShuFading.from = 0.0f;
		this.m_daoShuFading.to = 1.0f;
		this.m_daoShuFading.duration = 0.2f;
		this.m_daoShuFading.Reset();
		this.m_daoShuFading.Play(true);
		this.m_daoShuScale.from = new Vector3(35f,43f,1f) * 0.8f;
		this.m_daoShuScale.to = new Vector3(35f,43f,1f) * 1.5f;
		this.m_daoShuScale.duration = 0.2f;
		this.m_daoShuScale.onFinished = this.onScaleFinished1;
		this.m_daoShuScale.Reset();
		this.m_daoShuScale.Play(true);
		this.m_SuperCannonLastTimeNum--;
	}

	private void disAppearSuperCannonLastTimeTip()
	{
		this.m_daoShuFading.gameObject.SetActive (false);
	}

	/// <summary>
	/// Timed from the start of appear. With stay 10, digits 4 to 0 appear at 3, 4, 5, 6 and 7 s and
	/// are hidden at 8 s; the foreground fades at 9 s and the hint ends at 10 s.
	/// </summary>
	private IEnumerator superCannonLastTimeTip()
	{
        m_SuperCannonLastTimeNum  = 4;
		yield return new WaitForSeconds(m_stayTime - 5f - 2f);
		while(m_SuperCannonLastTimeNum >= 0)
		{
			appearSuperCannonLastTimeTip();
			yield return new WaitForSeconds(1f);
		}
		disAppearSuperCannonLastTimeTip();
	}

	private void onScaleFinished1(UITweener tween)
	{
		this.m_daoShuFading.from = 1f;
		this.m_daoShuFading.to = 0.1f;
		this.m_daoShuFading.duration = 0.8f;
		this.m_daoShuFading.Reset();
		this.m_daoShuFading.Play(true);
		this.m_daoShuScale.from = new Vector3(35f,43f,1f) * 1.5f;
		this.m_daoShuScale.to = new Vector3(35f,43f,1f) * 1.0f;
		this.m_daoShuScale.duration = 0.8f;
		// Cleared so this second phase does not restart itself when it ends.
		this.m_daoShuScale.onFinished = null;
		this.m_daoShuScale.Reset();
		this.m_daoShuScale.Play(true);
	}
}
