/*
 * Drives the scratch-lottery overlay UI: short-lived tip panels, the animated result panel shown
 * after each scratch, and a prompt asking whether to enter the forest party. createTips shows at
 * most one tip at a time, guarded by m_isTheSameTips, and the destoryTip coroutine removes it
 * after a delay. appearResult reads the current scrape mode from LotteryTicketBehaviour_mono. It
 * then starts showResultAndWait, which builds the result panel through createResultSurface and
 * createResultDetail, waits, and hands control back to the behaviour. destoryResult tears the
 * panel and its sounds down again. The forest party callback runs at once when no scratch is in
 * progress. Otherwise it waits for the prompt's buttons, and a "stop" choice is carried in
 * m_extraOperate and m_mark until showResultAndWait finishes.
 */
using UnityEngine;
using System.Collections;
using System;

public class LotteryTicketTip_mono : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and exposed through the static instance property; if several copies wake,
    /// the last one wins.
    /// </summary>
    private static LotteryTicketTip_mono m_instance;
    private UIAtlas m_lotteryTicketAtlas;
    private GameObject m_lotteryResultPlane;
    /// <summary>
    /// True while a tip panel exists; createTips returns early while it is set, and destoryTip
    /// clears it once the panel is gone.
    /// </summary>
    private bool m_isTheSameTips;
    /// <summary>
    /// Set by createResultSurface and cleared by destoryResult; while true, scrape tips are placed
    /// at y 240 instead of y 136.
    /// </summary>
    private bool m_isShowResult;
    private GameObject m_tipPlane;
    /// <summary>
    /// Assigned before the duplicate guard in createTips, so a rejected call still overwrites it
    /// until destoryTip resets it to TIP_NO.
    /// </summary>
    private TipType m_tip;
    /// <summary>
    /// Refreshed from LotteryTickeData in createResultSurface and read again by showResultAndWait
    /// after the panel is built.
    /// </summary>
    private RewardData m_rewardData;
    /// <summary>
    /// Snapshot of the behaviour's mode; showResultAndWait branches on the copy taken in
    /// appearResult, not on the live value.
    /// </summary>
    private ScrapeLotteryMode m_scrapeLotteryMode;
    private LotteryTicketBehaviour_mono m_ltBehaviourInstance;
    private LotteryTicketResult_mono m_ltReslutInstance;
    private LotteryTicketBigPrizeDisplay_mono m_ltBigPrizeInstance;
    /// <summary>
    /// 进入森林派对功能
    /// </summary>
    private EnterForestParty m_enterForestParty;
    private int m_extraOperate = 0; // 1 : 停机后点击继续 ; 2 : 停机后点击直接停机 ; 0 : 默认状态
    /// <summary>
    /// Set when the party prompt is shown during a scratch; together with m_extraOperate == 2 it
    /// triggers the deferred callback at the end of showResultAndWait, which resets both.
    /// </summary>
    public bool m_mark = false;
    /// <summary>
    /// Prompt panel, parented to the NGUI camera object rather than to this component's object, and
    /// destroyed by either prompt button.
    /// </summary>
    private GameObject m_enterForestPartyP;

    /// <summary>
    /// Reads LotteryTicketBehaviour_mono.instance here, so that singleton must already be assigned
    /// when this Awake runs, or reading its atlas throws.
    /// </summary>
    void Awake()
    {
        m_instance = this;
        m_ltBehaviourInstance = LotteryTicketBehaviour_mono.instance;
        m_lotteryTicketAtlas = m_ltBehaviourInstance.LotteryTicketAtlas;
        m_isTheSameTips = false;
        m_tipPlane = null;
    }

    // Use this for initialization
    void Start()
    {
        // The result and big-prize singletons are fetched in Start, after Awake, and are first
        // used when a result is shown.
        m_ltReslutInstance = LotteryTicketResult_mono.instance;
        m_ltBigPrizeInstance = LotteryTicketBigPrizeDisplay_mono.instance;
    }

    void Update()
    {

    }

    /// <summary>
    /// 生成提示信息
    /// </summary>
    /// <param name="tipsName">提示信息的图片名</param>
    /// <param name="tip">提示详情</param>
    public void createTips(string tipsName, TipType tip)
    {
        m_tip = tip;
        // A second request while a tip is still on screen is dropped rather than queued.
        if (m_isTheSameTips)
        {
            return;
        }
        m_isTheSameTips = true;

        switch (m_tip)
        {
            case TipType.TIP_MAINTAIN:
                m_tipPlane = NGUIComponentFactory.createPanel(gameObject,
                                "tipsPlane(maintain)", new Vector3(-138, 5, -4), false);
                break;

            case TipType.TIP_GRADE:
                m_tipPlane = NGUIComponentFactory.createPanel(gameObject,
                               "tipsPlane(Grade)", new Vector3(0, 0, -4), false);
                break;

            case TipType.TIP_NOCOIN2:
                m_tipPlane = NGUIComponentFactory.createPanel(gameObject,
                                "tipsPlane(Coin2)", new Vector3(-138, 5, -4), false);
                break;

            case TipType.TIP_NOCOIN:
            case TipType.TIP_WAIT:
                m_scrapeLotteryMode = m_ltBehaviourInstance.scrapeLotteryMode;
                // Automatic and free modes suppress no-coin and wait tips, so the guard must be
                // released here, or later tips would be blocked with no coroutine left to clear
                // it.
                if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOONE || m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOTENS ||
                    m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOHUNDRED || m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_FREE)
                {//自动刮奖的提示信息不产生
                    m_isTheSameTips = false;
                    return;
                }
                else
                {
                    if (m_isShowResult)
                    {//刮奖结果出现后需要将提示信息面板下移
                        m_tipPlane = NGUIComponentFactory.createPanel(gameObject,
                              "tipsPlane(scrape)", new Vector3(0, 240, -1), false);
                    }
                    else
                    {
                        m_tipPlane = NGUIComponentFactory.createPanel(gameObject,
                              "tipsPlane(scrape)", new Vector3(0, 136, -1), false);
                    }

                    //给提示信息面板添加一个背景
                    GameObject tipsBg = NGUIComponentFactory.createSprite<UISprite>(m_tipPlane,
                        "tips(bg)", m_lotteryTicketAtlas, "BB", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
                    // The collider gives NGUI's raycast something to hit on the tip background.
                    tipsBg.AddComponent<BoxCollider>().isTrigger = true;
                }
                break;

            case TipType.TIP_WILLCLOSE:
                m_tipPlane = NGUIComponentFactory.createPanel(gameObject,
                                "tipsPlane(willColse)", new Vector3(-138, 5, -4), false);
                break;
        }

        // Whichever panel the switch produced gets the sprite named by tipsName, used both as the
        // object name and as the atlas sprite.
        GameObject tipsSprite = NGUIComponentFactory.createSprite<UISprite>
            (m_tipPlane, tipsName, m_lotteryTicketAtlas, tipsName, new Vector3(0, 0, -1), UIWidget.Pivot.Center, true);
        tipsSprite.AddComponent<BoxCollider>().isTrigger = true;

        // The coroutine reads m_tip before its first yield, so the delay is chosen from the tip
        // type of this call.
        StartCoroutine(destoryTip());
    }

    IEnumerator destoryTip()
    {
        // The will-close tip stays 6 seconds and refreshes the mode snapshot afterwards; every
        // other tip stays 3 seconds.
        if (m_tip == TipType.TIP_WILLCLOSE)
        {
            yield return new WaitForSeconds(6f);
            m_scrapeLotteryMode = m_ltBehaviourInstance.scrapeLotteryMode;
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }

        // Destroys the panel and clears the guard so the next createTips call can draw a new tip.
        Destroy(m_tipPlane);
        m_tip = TipType.TIP_NO;
        m_isTheSameTips = false;
    }

    /// <summary>
    /// 刮奖结果揭晓的动画
    /// </summary>
    public void appearResult()
    {
        m_scrapeLotteryMode = m_ltBehaviourInstance.scrapeLotteryMode;
        // Modes not listed here, such as SCRAPE_ENABLE, produce no result and leave the
        // behaviour's state as it is.
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_MANUALSONE:
            case ScrapeLotteryMode.SCRAPE_AUTOONE:
            case ScrapeLotteryMode.SCRAPE_FREE:
                // Single and free scratches light the animal head and report the scratch end
                // before the panel appears.
                m_ltReslutInstance.lightAnimalHead();
                LotteryTickeData.instance.reportScrapeEnd();    // 刮奖结果天生(单次点击或自动刮奖)完成后上报自增活动
                StartCoroutine(showResultAndWait());
                break;
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
                // Batch modes override the grade with TEN/HUNDRED so createResultDetail shows
                // totals. The grade is set on LotteryTickeData's own reward object, which
                // createResultSurface fetches again.
                m_rewardData = LotteryTickeData.instance.rewardData;
                m_rewardData.rewardGrade = RewardType.TEN;
                StartCoroutine(showResultAndWait());
                break;
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                m_rewardData = LotteryTickeData.instance.rewardData;
                m_rewardData.rewardGrade = RewardType.HUNDRED;
                StartCoroutine(showResultAndWait());
                break;
        }
    }

    IEnumerator showResultAndWait()
    {
        // Batch results wait 2 seconds before re-activating the buttons; single results wait 2
        // seconds and re-activate them for most grades, but wait 5 seconds without calling
        // activateBtn for a SMALL win.
        if (m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOTENS || m_scrapeLotteryMode == ScrapeLotteryMode.SCRAPE_AUTOHUNDRED)
        {
            createResultSurface();
            yield return new WaitForSeconds(2f);
            m_ltBehaviourInstance.activateBtn();
        }
        else
        {
            createResultSurface();
            if (m_rewardData.rewardGrade == RewardType.SMALL)
            {
                yield return new WaitForSeconds(5f);
            }
            else
            {
                yield return new WaitForSeconds(2f);
                m_ltBehaviourInstance.activateBtn();
            }
        }

        // Returns the behaviour to the idle scrape mode and clears its scraping flag once the
        // result has been shown for the delay above.
        m_ltBehaviourInstance.scrapeLotteryMode = ScrapeLotteryMode.SCRAPE_ENABLE;
        m_ltBehaviourInstance.IsScrapeing = false;//可以刮奖并点击出现刮奖面板的标识取消

        //没中奖或者小奖的时候才恢复刮开按钮,节约显存
        if ((int)m_rewardData.rewardGrade == 0 || m_rewardData.rewardGrade == RewardType.SMALL)
        {
            m_ltBehaviourInstance.restoreLottetyState();
        }
        else
        {
            m_ltBehaviourInstance.setEmptyBtnActive(true);
        }

        //中奖的时候提示声明主题
        if (null != m_ltBehaviourInstance.LotteryGuide)
        {
            m_ltBehaviourInstance.LotteryGuide.showCongratulate();
        }

        /**** 森林派对:中奖后处理 停机后点击继续将进入派对 点击停机直接停机 start ****/
        if (m_extraOperate == 2 && m_mark)
        {
            m_extraOperate = 0;
            m_mark = false;
            // 直接停机
            if (null != m_enterForestParty)
            {
                m_enterForestParty();
            }
        }
        /**** 森林派对 end ****/
    }

    /// <summary>
    /// 生产刮奖结果
    /// </summary>
    public void createResultSurface()
    {
        // Reward data is fetched here, not in appearResult, so the grade tested in showResultAndWait after this
        // call is the fresh one.
        m_rewardData = LotteryTickeData.instance.rewardData;
        m_isShowResult = true;
        m_lotteryResultPlane = NGUIComponentFactory.createPanel(gameObject,
                        "LotteryResult(panel)", new Vector3(0, 130, -2), false);
        m_lotteryResultPlane.SetActive(false);

        GameObject resultBG = NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane, "BB",
            m_lotteryTicketAtlas, "BB", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
        resultBG.AddComponent<BoxCollider>().isTrigger = true;

        TweenScale preparePan = m_lotteryResultPlane.AddComponent<TweenScale>();
        preparePan.from = new Vector3(0.3f, 0.3f, 0.3f);
        preparePan.to = new Vector3(1f, 1f, 1f);
        preparePan.duration = 0.2f;

        createResultDetail();
        m_lotteryResultPlane.SetActive(true);

        preparePan.Play(true);
    }

    /// <summary>
    /// Chooses sprites, numbers, animation and sound by reward grade and finally passes the grade
    /// and displayed money text to the big-prize display; a grade without a case draws no detail
    /// but is still passed on.
    /// </summary>
    private void createResultDetail()
    {
        // The product is cast to int, so a fractional result is truncated; example: money 50 with
        // factor 3 gives 150.
        int rewardMoney = (int)(m_rewardData.rewardMoney * m_rewardData.rewardFactor);
        String rewardMoneyText = rewardMoney.ToString();
        String rewardQuan = m_rewardData.rewardQuan.ToString();

        switch (m_rewardData.rewardGrade)
        {
            case RewardType.NOREREWARD:
                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "regret", m_lotteryTicketAtlas, "regret", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
                break;
            case RewardType.SMALL:
                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "common3", m_lotteryTicketAtlas, "common3", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
                // SMALL shows the raw formula above the total, for example "50x3" over "150".
                string larg = m_rewardData.rewardMoney.ToString() + "x" + m_rewardData.rewardFactor;
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, larg,
                    "common1", new Vector3(0, 31, -1), new Vector3(10, 17, 1), "s");
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardMoneyText,
                    "common22", new Vector3(0, -34, -1), new Vector3(14, 25, 1), "b");

                AudioManager.instance.PlayAudio("ggldi.ogg");
                break;
            case RewardType.GENERAL:
                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                      "soso", m_lotteryTicketAtlas, "soso", new Vector3(0, 15, 0), UIWidget.Pivot.Center, true);
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardMoneyText,
                    "common22", new Vector3(0, -35, -1), new Vector3(14, 25, 1), "b");
                DynamicPlayAni_mono GenarelAni = m_lotteryResultPlane.AddComponent<DynamicPlayAni_mono>();
                GenarelAni.playAni2("01", 2026, new Vector3(256, 233, 1), new Vector3(-15, 41, -3), 10,
                         true, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

                AudioManager.instance.PlayAudio("gglgao.ogg");
                break;
            case RewardType.BEST:
                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "best", m_lotteryTicketAtlas, "best", new Vector3(0, 15, 0), UIWidget.Pivot.Center, true);
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardMoneyText,
                     "common22", new Vector3(0, -35, -1), new Vector3(14, 25, 1), "b");
                DynamicPlayAni_mono bestAni = m_lotteryResultPlane.AddComponent<DynamicPlayAni_mono>();
                bestAni.playAni2("01", 2025, new Vector3(300, 320, 1), new Vector3(-10, 10, -3), 18,
                           true, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

                AudioManager.instance.PlayAudio("gglgao.ogg");
                break;
            case RewardType.TEN:
                // A pending "stop" choice from the party prompt is shown on batch results with the
                // stoptip sprite.
                if (m_extraOperate == 2)
                {
                    NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                "stoptip", m_lotteryTicketAtlas, "stoptip", new Vector3(0, 53, 0), UIWidget.Pivot.Center, true);
                }

                if (!m_ltBehaviourInstance.enoughMoney)
                {
                    NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                        "noCoin", m_lotteryTicketAtlas, "noCoin", new Vector3(0, 63, 0), UIWidget.Pivot.Center, true);
                }

                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "Ten1", m_lotteryTicketAtlas, "Ten1", new Vector3(0, 29, 0), UIWidget.Pivot.Center, true);
                // Batch results replace the single-scratch amount with the accumulated total, and
                // that total is also what reaches showBigPrizeResult.
                rewardMoneyText = m_rewardData.rewardTotalMoney.ToString();
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardMoneyText,
                   "common22", new Vector3(0, 0, -1), new Vector3(14, 25, 1), "b");
                // With no accumulated coupons the Ten4 sprite is drawn in place of a coupon
                // number.
                if (m_rewardData.rewardTotalQuan == 0)
                {
                    NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "Ten4", m_lotteryTicketAtlas, "Ten4", new Vector3(0, -35, 0), UIWidget.Pivot.Center, true);
                }
                else
                {
                    rewardQuan = m_rewardData.rewardTotalQuan.ToString();
                    ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardQuan,
                         "common33", new Vector3(0, -31, -1), new Vector3(14, 25, 1), "b");
                }
                AudioManager.instance.PlayAudio("gglgao.ogg");
                break;
            case RewardType.HUNDRED:
                if (m_extraOperate == 2)
                {
                    NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                   "stoptip", m_lotteryTicketAtlas, "stoptip", new Vector3(0, 53, 0), UIWidget.Pivot.Center, true);
                }

                if (!m_ltBehaviourInstance.enoughMoney)
                {
                    NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                       "noCoin", m_lotteryTicketAtlas, "noCoin", new Vector3(0, 63, 0), UIWidget.Pivot.Center, true);
                }

                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "hundred1", m_lotteryTicketAtlas, "hundred1", new Vector3(0, 29, 0), UIWidget.Pivot.Center, true);
                rewardMoneyText = m_rewardData.rewardTotalMoney.ToString();
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardMoneyText,
                    "common22", new Vector3(0, 0, -1), new Vector3(14, 25, 1), "b");
                if (m_rewardData.rewardTotalQuan == 0)
                {
                    NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "Ten4", m_lotteryTicketAtlas, "Ten4", new Vector3(0, -35, 0), UIWidget.Pivot.Center, true);
                }
                else
                {
                    rewardQuan = m_rewardData.rewardTotalQuan.ToString();
                    ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardQuan,
                         "common33", new Vector3(0, -31, -1), new Vector3(14, 25, 1), "b");
                }
                AudioManager.instance.PlayAudio("gglgao.ogg");
                break;
            case RewardType.RUHUA37:
                NGUIComponentFactory.createSprite<UISprite>(m_lotteryResultPlane,
                    "ruHua", m_lotteryTicketAtlas, "ruHua", new Vector3(0, 15, 0), UIWidget.Pivot.Center, true);
                // RUHUA37 displays the single-scratch coupon count rather than money.
                ShowNumResult.instance.createNumSprite(m_lotteryResultPlane, m_lotteryTicketAtlas, rewardQuan,
                   "common33", new Vector3(0, -35, -1), new Vector3(14, 25, 1), "b");

                AudioManager.instance.PlayAudio("orang01.wav");
                break;
        }

        m_ltBigPrizeInstance.showBigPrizeResult(m_rewardData.rewardGrade, rewardMoneyText);
    }

    /// <summary>
    /// Clearing m_isShowResult moves later scrape tips back to y 136; the panel reference is nulled
    /// so a repeated call skips the Destroy, and each sound is stopped only if it is playing.
    /// </summary>
    public void destoryResult()
    {
        m_isShowResult = false;
        if (null != m_lotteryResultPlane)
        {
            Destroy(m_lotteryResultPlane);
            m_lotteryResultPlane = null;
        }
        if (AudioManager.instance.IsPlaying("gglgao.ogg"))
        {
            AudioManager.instance.StopAudio("gglgao.ogg");
        }
        if (AudioManager.instance.IsPlaying("ggldi.ogg"))
        {
            AudioManager.instance.StopAudio("ggldi.ogg");
        }
        if (AudioManager.instance.IsPlaying("love.ogg"))
        {
            AudioManager.instance.StopAudio("love.ogg");
        }
        m_ltBigPrizeInstance.destoryBigPrizeEffect();
    }

    /// <summary>
    /// Returns the copy set in Awake; null until some copy has woken.
    /// </summary>
    public static LotteryTicketTip_mono instance { get { return m_instance; } }

    /**** 森林派对 start ****/
    #region
    public EnterForestParty onEnterForestParty
    {
        // Set-only: each assignment adds another handler with +=, so assigning the same handler
        // twice makes it run twice, and no handler is ever removed here.
        set { m_enterForestParty += value; }
    }

    /// <summary>
    /// Lets party handlers tell a "continue" (1) from a "stop" (2) choice while they run.
    /// </summary>
    public int ExtraOperate
    {
        get { return m_extraOperate; }
    }

    /// <summary>
    /// Outside a scratch the party callback runs immediately; during a scratch a prompt with
    /// "continue" and "stop" buttons is shown and m_mark is set.
    /// </summary>
    public void enterForestParty()
    {
        if (!m_ltBehaviourInstance.IsScrapeing)
        {
            // 直接进入
            if (null != m_enterForestParty)
            {
                m_enterForestParty();
            }
            return;
        }

        m_mark = true;
        // Each call during a scratch creates a fresh prompt panel and overwrites the stored
        // reference to any earlier one.
        m_enterForestPartyP = NGUIComponentFactory.createPanel(GameKernalObjects.s_nguiCamera.gameObject,
                "enterForestPartyP", new Vector3(0, 0, 0), false);

        NGUIComponentFactory.createSprite<UISprite>(m_enterForestPartyP, "enterBg",
                          m_lotteryTicketAtlas, "enterBg", Vector3.zero, UIWidget.Pivot.Center, true);

        NGUIComponentFactory.createImageButton(m_enterForestPartyP, "continueBtn1",
            m_lotteryTicketAtlas, "continueBtn2", "continueBtn1", "continueBtn3",
                          new Vector3(0, 0, 1), new Vector3(0, -8, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander
                          = delegate(GameObject target)
                          {
                              // ExtraOperate reads 1 only while the party callback runs, then
                              // drops back to 0.
                              m_extraOperate = 1;
                              Destroy(m_enterForestPartyP);
                              if (null != m_enterForestParty)
                              {
                                  m_enterForestParty();
                              }
                              m_extraOperate = 0;
                          };

        NGUIComponentFactory.createImageButton(m_enterForestPartyP, "stopBtn1",
            m_lotteryTicketAtlas, "stopBtn2", "stopBtn1", "stopBtn3",
            new Vector3(0, 0, 1), new Vector3(0, -54, -0.5f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander
            = delegate(GameObject target)
            {
                // The "stop" choice only records the decision. The party callback is deferred
                // until the current scratch result finishes in showResultAndWait, and TEN/HUNDRED results show
                // the stoptip sprite meanwhile.
                m_extraOperate = 2;
                Destroy(m_enterForestPartyP);
            };
    }
    #endregion
    /**** 森林派对 end ****/
}
