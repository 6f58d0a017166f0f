/*
 * Plays the gold-coin reward hint in the centre panel and reports to SmallGameHintMgr when done.
 * OnInit builds a hidden panel once, with scale and fade tweens and two looping sprite animations.
 * OnEnter adds a background that depends on the amount and one digit sprite per place value; 0.2 s
 * later it shows the panel and scales it up. When the scale-up ends, a coin sprite flies to the
 * local player info panel, and 1.2 s later the panel fades out. The fade-end handler removes the
 * per-call sprites, hides the panel and calls CurHintFinished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetGoldCoinHint : Ihint
{

    private GameObject m_centerPanel;
    private GameObject m_getGoldCoinHint;


    private GameObject m_bg;
    private GameObject m_fore;

    private TweenEulerAngles m_tweenAngle;
    private TweenAlpha m_tweenAlpha;
    private TweenScale m_tweenScale;


    private SmallGameHintMgr m_mgr;

    private List<GameObject> m_numlist;
	private DynamicPlayAni_mono m_xAni;
	private DynamicPlayAni_mono m_starAni;

    /// <summary>
    /// Static, so every instance shares it. Each OnInit looks it up again, and the fly-coin sprite
    /// is parented to it.
    /// </summary>
    public static GameObject m_localPlayerInfoPlane;
    public override void OnInit(MonoBehaviour mgr)
    {
        m_centerPanel = GameObject.Find("centerPanel");
		m_getGoldCoinHint = NGUIComponentFactory.createPanel(m_centerPanel,"GoldCoin",new Vector3(0,50,0),false);
		m_getGoldCoinHint.SetActive(false);

        m_mgr = mgr as SmallGameHintMgr;

		//用于获取飞往playerinfo界面上的目标points
        m_localPlayerInfoPlane = GameObject.Find("localPlayerInfo");
        if (null == m_localPlayerInfoPlane)
        {
            Debug.LogError("Error : can't find Gameobject localPlayerInfo : Error 214 ! --KR ");
        }

		m_tweenScale = m_getGoldCoinHint.AddComponent<TweenScale>();
		m_tweenScale.from = Vector3.zero;
		m_tweenScale.to = Vector3.one;
		m_tweenScale.duration = 0.5f;
		m_tweenScale.onFinishedAndDisabled = OnFinishedTweenAngle;
		m_tweenScale.enabled = false;

        //光圈
		NGUIComponentFactory.createSpriteAni(m_getGoldCoinHint,"xAni01",new Vector3(371,403,1),new Vector3(0,0,1),
		                                     SpriteAtlasManager.instance.getAtlas(272), 10, true, UIWidget.Pivot.Center);

        //闪烁
		NGUIComponentFactory.createSpriteAni(m_getGoldCoinHint,"starAni01",new Vector3(371,403,1),new Vector3(0,0,-1),
		                                     SpriteAtlasManager.instance.getAtlas(271),7,true,UIWidget.Pivot.Center);

		m_tweenAlpha = m_getGoldCoinHint.AddComponent<TweenAlpha>();
		m_tweenAlpha.from = 1;
		m_tweenAlpha.to = 0f;
		m_tweenAlpha.duration = 1f;
		// Left disabled so it does not run on its own; Wait resets and plays it only after the
		// scale-up has finished.
		m_tweenAlpha.enabled = false;

        m_numlist = new List<GameObject>();
    }

    /**
     * Dress animation for get gold coin from TabledDropItem
     */ 
    public override void OnEnter(float time)
    {
        // The amount arrives as the float argument and is truncated. 0 < value < 1000 picks the
        // flyCoin1 background, 1000 to 10000 inclusive picks goldCoin, and anything else,
        // including 0 and negatives, picks goldCoin3.
        int value = (int)time;
        string name = "goldCoin";
        if (value <  1000 && value > 0)
        {
            name = "flyCoin1";
        }
        else if (value >= 1000 && value <= 10000)
        {
            name = "goldCoin";
        }
        else
        {
            name = "goldCoin3";
        }

		// Any earlier background is removed first, in case OnEnter runs again before the fade-end
		// handler has destroyed it.
		if(null!=m_bg)
		{
			GameObject.Destroy(m_bg);
		}

		m_bg = NGUIComponentFactory.createSprite<UISprite>(m_getGoldCoinHint,name,GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,name,Vector3.zero,UIWidget.Pivot.Center);
		m_bg.GetComponent<UISprite>().depth = -1;

        int numCount = MathUtils.GetNumDigits(value);
        float width = 30;
        float height = 32;
        // The least significant digit goes at startX and each next digit 30 units further left.
        // For 1250, numCount is 4 and startX = 60 - 15 = 45, so 0, 5, 2, 1 sit at 45, 15, -15,
        // -45.
        float startX = width * numCount / 2 - width / 2;

        for (int i = 0; i < numCount; i++)
        {
            int tem = value % 10;
            GameObject numObj = NGUIComponentFactory.createSprite<UISprite>(m_getGoldCoinHint, "num" + i.ToString(),
                                            GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "pd" + tem.ToString(),
                                            new Vector3(startX - i * width, -10, -0.2f), UIWidget.Pivot.Center);

            numObj.transform.localScale = new Vector3(width, height, 1);

            value /= 10;
            m_numlist.Add(numObj);
        }

        StartCoroutine("WaitToStart");
    }

    IEnumerator WaitToStart()
    {
        yield return new WaitForSeconds(0.2f);
        m_getGoldCoinHint.SetActive(true);

        // Reset rewinds the tween, so each showing scales up from zero again.
        m_tweenScale.Reset();
        m_tweenScale.Play(true);
    }

    private void OnFinishedTweenAngle(UITweener tween)
    {
        StartCoroutine("Wait");

        createFlyCoinSprite();
    }

    private void createFlyCoinSprite()
    {
        // Created under the player info panel, not the hint panel, so it outlives the hint being
        // hidden and is destroyed by its own fade handler.
        GameObject flyCoinHint = NGUIComponentFactory.createSprite<UISprite>(m_localPlayerInfoPlane, "flyCoin1",
                                                                                    GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, 
                                                                                            "flyCoin1", new Vector3(167, 191, 1),
                                                                                            new Vector3(0, Screen.height / 2f + 50, 2),
                                                                                            UIWidget.Pivot.Center);

        TweenAlpha tweenAlpha = flyCoinHint.AddComponent<TweenAlpha>();
        tweenAlpha.from = 0;
        tweenAlpha.to = 1f;
        tweenAlpha.duration = 0.1f;
        tweenAlpha.PlayForward();

        TweenScale tweenScale = flyCoinHint.AddComponent<TweenScale>();
        tweenScale.from = flyCoinHint.transform.localScale;
        tweenScale.to = flyCoinHint.transform.localScale * 0.3f;
        tweenScale.duration = 0.8f;
        tweenScale.PlayForward();

        // Over 0.8 s the coin moves from y = Screen.height / 2 to (-350, 32) and shrinks to 30 %,
        // after a 0.1 s fade-in.
        TweenPosition tweenPosition = flyCoinHint.AddComponent<TweenPosition>();
        tweenPosition.from = new Vector3(0, Screen.height / 2f, 2);
        tweenPosition.to = new Vector3(-350, 32, 2);
        tweenPosition.duration = 0.8f;
        tweenPosition.PlayForward();
        tweenPosition.onFinishedAndDisabled = onFlyCoinPosFinished;
    }
    private void onFlyCoinPosFinished(UITweener tween)
    {
        // Reuses the fade-in tween added in createFlyCoinSprite, reversing its range to fade to
        // 0.1 before the sprite is destroyed.
        TweenAlpha tweenAlpha = (tween as TweenPosition).gameObject.GetComponent<TweenAlpha>();
        tweenAlpha.from = 1;
        tweenAlpha.to = 0.1f;
        tweenAlpha.Reset();
        tweenAlpha.PlayForward();
        tweenAlpha.onFinishedAndDisabled = onFlyCoinAlphaFinished;
    }
    private void onFlyCoinAlphaFinished(UITweener tween)
    {
        GameObject.Destroy((tween as TweenAlpha).gameObject);
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.2f);
        m_tweenAlpha.Reset();
        m_tweenAlpha.Play(true);
        m_tweenAlpha.onFinishedAndDisabled = OnFinishedTweenAlpha;
    }

    private void OnFinishedTweenAlpha(UITweener tween)
    {
        // The panel was faded to 0, so alpha goes back to 1 before hiding. Without this the next
        // showing would stay invisible.
        m_tweenAlpha.alpha = 1;
        GameObject.Destroy(m_bg);
        m_getGoldCoinHint.SetActive(false);

        foreach (GameObject obj in m_numlist)
        {
            GameObject.Destroy(obj);
        }
        m_numlist.Clear();

        m_mgr.CurHintFinished();
    }

    
}
