/*
 * Builds and drives a lottery ticket's scratch area. It reads the current reward from
 * LotteryTickeData, lays out the target animal head and six shown heads, then acts on the scrape
 * mode taken from LotteryTicketBehaviour_mono. Manual mode opens LT_ManualOperation_mono.
 * Automatic and free modes play a scratch animation whose end calls scrapeBranch, which either
 * shows the result tip at once or, for the ten and hundred modes, runs branchAutoNums to light the
 * winning heads, pause on a result surface and re-open requests. Head sprites are kept under keys
 * 0 to 6 so the lighting step can find them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 奖券Behaviour组件(不含显示奖券提示结果)
/// </summary>
public class LotteryTicketResult_mono : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and exposed through instance; the component that awakened last wins.
    /// </summary>
    private static LotteryTicketResult_mono m_instance;

    private UIAtlas m_lotteryTicketAtlas;
    private UIAtlas m_animalHeadAtlas;
    
    private GameObject m_lotteryTicketArea;           //刮刮乐面板
    /// <summary>
    /// Taken at the start of createLotteryScrapeArea; lightAnimalHead and branchAutoNums read it
    /// later.
    /// </summary>
    private RewardData m_rewardData;                  //刮奖结果
    /// <summary>
    /// Key 0 is the target head; keys 1 to 6 are the shown heads in showAnimalIds order.
    /// </summary>
    private Dictionary<int, GameObject> m_headSpriteDic;
    /// <summary>
    /// Pulsing light sprites and the multiplier label created by lightAnimalHead.
    /// </summary>
    private List<GameObject> m_lightSpriteList;
    private ScrapeLotteryMode m_scrapeLotteryMode;

    private UIAtlas m_tenAtlasAni;
    private UIAtlas m_hundredAtlasAni;
    private LotteryTicketBehaviour_mono m_ltBehaviourInstance;
    private LotteryTicketTip_mono m_ltTipInstance;

    void Awake()
    {
        m_instance = this;
        // LotteryTicketBehaviour_mono.instance must already be set, because the ticket atlas is
        // borrowed from it on the next line.
        m_ltBehaviourInstance = LotteryTicketBehaviour_mono.instance;
        m_lotteryTicketAtlas = m_ltBehaviourInstance.LotteryTicketAtlas;
        m_animalHeadAtlas = SpriteAtlasManager.instance.getAtlas(200);
        m_tenAtlasAni = SpriteAtlasManager.instance.getAtlas(214);
        m_hundredAtlasAni = SpriteAtlasManager.instance.getAtlas(230);

        m_headSpriteDic = new Dictionary<int, GameObject>();
        m_lightSpriteList = new List<GameObject>();
    }

    void Start()
    {
        // Read in Start, so it is fetched after the Awake calls rather than alongside the
        // references taken in Awake.
        m_ltTipInstance = LotteryTicketTip_mono.instance;
    }

    /// <summary>
    /// 创建刮开区域
    /// </summary>
    public void createLotteryScrapeArea()
    {
        // The reward is read before any layout, so every later step of this ticket uses the same
        // result.
        m_rewardData = LotteryTickeData.instance.rewardData;

        // The old area and heads are removed first, so repeated calls leave a single scratch area.
        clearLotteryScrapeArea();
        m_lotteryTicketArea = NGUIComponentFactory.createPanel(gameObject, "lotteryTicketScrapeArea", new Vector3(0, 9.5f, -2), false);

        clearHeadSpriteDic();

        string tempName = string.Empty;
        tempName = checkNameFromAnimalId(m_rewardData.aimAnimalId);
        Vector3 headPos = new Vector3(-10, 31, 0);

        // The target head sits at (-62, 11) and is drawn larger than the six shown heads.
        GameObject tempHead = NGUIComponentFactory.createSprite<UISprite>(m_lotteryTicketArea, tempName, m_animalHeadAtlas, tempName, new Vector3(40, 40, 1), new Vector3(-52 - 10, 11, 0), UIWidget.Pivot.Center, false);
        m_headSpriteDic.Add(0, tempHead);
        for (int i = 0; i < 6; i++)
        {
            tempName = checkNameFromAnimalId(m_rewardData.showAnimalIds[i]);
            // Six heads in a 3 by 2 grid from (-10, 31) with 37-unit spacing. i % 3 picks the
            // column and i / 3 the row, so i = 4 lands at (27, -6).
            tempHead = NGUIComponentFactory.createSprite<UISprite>(m_lotteryTicketArea, tempName, m_animalHeadAtlas, tempName, new Vector3(35, 35, 1), new Vector3(headPos.x + 37 * (i % 3), headPos.y - 37 * (i / 3), headPos.z), UIWidget.Pivot.Center, false);
            m_headSpriteDic.Add(i + 1, tempHead);
        }

        m_scrapeLotteryMode = m_ltBehaviourInstance.scrapeLotteryMode;
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_MANUALSONE:
                {
                    LT_ManualOperation_mono.instance.Open();
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOONE:
            case ScrapeLotteryMode.SCRAPE_FREE:
                {
                    m_ltBehaviourInstance.changeLotteryNums();
                    // In auto single and free modes, counts update first. The animation plays only
                    // when IsEntryHandsel is false; otherwise nothing further happens here.
                    if (!m_ltBehaviourInstance.IsEntryHandsel)
                    {
                        playScrapeAni();
                    }
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                {
                    // Ten and hundred modes with IsEntryHandsel skip the animation and the result
                    // display. They update counts, allow further requests only while SurplusTimes
                    // is above 0, and report the scrape at once.
                    if (m_ltBehaviourInstance.IsEntryHandsel)
                    {
                        //处理一直手误的问题
                        m_ltBehaviourInstance.isCanAskMessage = true;
                        m_ltBehaviourInstance.changeLotteryNums();
                        if (m_ltBehaviourInstance.SurplusTimes <= 0)
                        {
                            m_ltBehaviourInstance.isCanAskMessage = false;
                        } 

                        //发送消息更新服务器
                        LotteryTickeData.instance.reportScrapeEnd();
                    }
                    else
                    {
                        playScrapeAni();
                    }
                    break;
                }
        }
    }

    private void scrapeBranch()
    {
        // Runs when a scratch animation ends. SCRAPE_MANUALSONE has no branch here.
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_AUTOONE:
            case ScrapeLotteryMode.SCRAPE_FREE:
                {
                    branchAutoOne();
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                {
                    StartCoroutine(branchAutoNums());
                    break;
                }
        }
    }

    //the 1st
    private void branchAutoOne()
    {
        // The result tip is shown only when LoadHandselGame is not enabled and ForestPartyManager
        // is not showing.
        if (!LoadHandselGame.s_IsEnable && !ForestPartyManager.instance.IsShow)
        {
            m_ltTipInstance.appearResult();
        }
    }

    //the 2nd
    private IEnumerator branchAutoNums()
    {
        // Counts are updated and the report is sent before anything is drawn.
        m_ltBehaviourInstance.changeLotteryNums();
        //发送消息更新服务器
        LotteryTickeData.instance.reportScrapeEnd();
        lightAnimalHead();
        //需要控制多長時間後消息出現在刮刮樂界面
        m_ltTipInstance.createResultSurface();
        // GENERAL, BEST and RUHUA37 results stay on screen for 4 s; all others for 2 s.
        if (m_rewardData.rewardGrade == RewardType.GENERAL ||m_rewardData.rewardGrade == RewardType.BEST || m_rewardData.rewardGrade == RewardType.RUHUA37)
        {
            yield return new WaitForSeconds(4.0f);
        }
        else
        {
            yield return new WaitForSeconds(2.0f);
        }
        m_ltTipInstance.destoryResult();

        // Re-enables requests after the pause. When SurplusTimes is 0 or less, it turns them off
        // again and shows the final result tip under the same conditions as branchAutoOne.
        m_ltBehaviourInstance.isCanAskMessage = true;
        if (m_ltBehaviourInstance.SurplusTimes <= 0)
        {
            m_ltBehaviourInstance.isCanAskMessage = false;
            if (!LoadHandselGame.s_IsEnable && !ForestPartyManager.instance.IsShow)
            {
                m_ltTipInstance.appearResult();
            }
        } 
    }

    private void playScrapeAni()
    {
        // A still-playing scratch sound is stopped first, so the new one restarts instead of
        // overlapping.
        if (AudioManager.instance.IsPlaying("ggk.ogg", false))
        {
            AudioManager.instance.StopAudio("ggk.ogg", 0f);
        }
        AudioManager.instance.PlayAudio("ggk.ogg", 0f, true, 0f, false);

        LT_ManualOperation_mono.instance.ChangeTransparent();

        // Single, free and ten modes build the same animation from the ten atlas; hundred mode
        // uses its own atlas, size and position. Each end callback stops the sound, destroys the
        // animation and calls scrapeBranch.
        switch (m_scrapeLotteryMode)
        {
            case ScrapeLotteryMode.SCRAPE_AUTOONE:
            case ScrapeLotteryMode.SCRAPE_FREE:
                {
                    GameObject go = NGUIComponentFactory.createSpriteAni(gameObject, "Z01", new Vector3(193, 137, 1), new Vector3(0, 8.5f, -3), m_tenAtlasAni, 21, false, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
                    UISpriteAnimation ani = go.GetComponent<UISpriteAnimation>();
                    ani.onFinishedPlayOne = delegate()
                    {
                        AudioManager.instance.StopAudio("ggk.ogg");
                        Destroy(ani.gameObject);
                        scrapeBranch();
                    };
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOTENS:
                {
                    GameObject go = NGUIComponentFactory.createSpriteAni(gameObject, "Z01", new Vector3(193, 137, 1), new Vector3(0, 8.5f, -3), m_tenAtlasAni, 21, false, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
                    UISpriteAnimation ani = go.GetComponent<UISpriteAnimation>();
                    ani.onFinishedPlayOne = delegate()
                    {
                        AudioManager.instance.StopAudio("ggk.ogg");
                        Destroy(ani.gameObject);
                        scrapeBranch();
                    };
                    break;
                }
            case ScrapeLotteryMode.SCRAPE_AUTOHUNDRED:
                {
                    GameObject go = NGUIComponentFactory.createSpriteAni(gameObject, "handredAni01", new Vector3(225, 192, 1), new Vector3(-10, 7, -3), m_hundredAtlasAni, 20, false, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
                    UISpriteAnimation ani = go.GetComponent<UISpriteAnimation>();
                    ani.onFinishedPlayOne = delegate()
                    {
                        AudioManager.instance.StopAudio("ggk.ogg");
                        Destroy(ani.gameObject);
                        scrapeBranch();
                    };
                    break;
                }
        }
    }

    public void lightAnimalHead()
    {
        // Every target except ANIMAL_ID_ORANG gets a multiplier label below its head, such as "X5"
        // for a rewardFactor of 5.
        if (m_rewardData.aimAnimalId != AnimalId.ANIMAL_ID_ORANG)
        {
            GameObject spriteObj = NGUIComponentFactory.createLabel(m_lotteryTicketArea, "Label", GlobalFont.font, new Vector3(-61, -18, -0.5f), 0, UIWidget.Pivot.Center, 15, 0xff00ff00, UILabel.Effect.None, 0xff484848, true);
            UILabel lable = spriteObj.GetComponent<UILabel>();
            string tempStr = "X" + m_rewardData.rewardFactor;
            lable.text = tempStr;
            m_lightSpriteList.Add(spriteObj);
        }

        // The target head always gets a light, even when nothing matches.
        createLightSprite(m_headSpriteDic[0], "lightBig1", new Vector3(52, 52, 1));

        // With no matches, the six shown heads stay unlit.
        if (m_rewardData.rewardEqualNums <= 0)
            return;

        for (int i = 0; i < 6; i++)
        {
            // Panther heads always get lightB1, and golden horse heads do too unless the target is
            // ANIMAL_ID_ORANG. A head equal to the target also gets lightS1, so one head can carry
            // two lights.
            if (m_rewardData.showAnimalIds[i] == AnimalId.ANIMAL_ID_PANTHER ||
                (m_rewardData.showAnimalIds[i] == AnimalId.ANIMAL_ID_GOLDENHORSE && m_rewardData.aimAnimalId != AnimalId.ANIMAL_ID_ORANG))
            {
                createLightSprite(m_headSpriteDic[i + 1], "lightB1", new Vector3(43, 43, 1));
            }

            if (m_rewardData.aimAnimalId == m_rewardData.showAnimalIds[i])
            {
                createLightSprite(m_headSpriteDic[i + 1], "lightS1", new Vector3(43, 43, 1));
            }
        }
    }

    public void createLightSprite(GameObject goalHead, string spriteName, Vector3 scale)
    {
        Vector3 objectPos = goalHead.transform.localPosition;
        // Placed 0.5 units in front of the head so the light draws over it.
        GameObject spriteObj = NGUIComponentFactory.createSprite<UISprite>(m_lotteryTicketArea, spriteName, m_lotteryTicketAtlas, spriteName, scale, new Vector3(objectPos.x, objectPos.y, objectPos.z - 0.5f), UIWidget.Pivot.Center, false);

        // Fades from 1 to 0.5 over 0.5 s. onFinishedTweenAlpha then reverses and replays the
        // tween, so the light keeps pulsing.
        TweenAlpha tweenAlpha = spriteObj.AddComponent<TweenAlpha>();
        tweenAlpha.from = 1;
        tweenAlpha.to = 0.5f;
        tweenAlpha.duration = 0.5f;
        tweenAlpha.onFinished = onFinishedTweenAlpha;

        m_lightSpriteList.Add(spriteObj);
    }

    private void onFinishedTweenAlpha(UITweener tween)
    {
        TweenAlpha tweenAlpha = tween as TweenAlpha;

        // The direction is read from the from value: after 1 to 0.5 the tween becomes 0.5 to 1,
        // and then back again.
        if (tweenAlpha.from == 1)
        {
            tweenAlpha.from = 0.5f;
            tweenAlpha.to = 1;
        }
        else
        {
            tweenAlpha.from = 1;
            tweenAlpha.to = 0.5f;
        }

        // Reset before Play so the reversed tween starts again from its new from value.
        tweenAlpha.Reset();
        tweenAlpha.Play(true);
    }

    private void clearHeadSpriteDic()
    {
        if (null != m_headSpriteDic)
        {
            // Indexes 0 to Count-1 match the contiguous keys that createLotteryScrapeArea adds.
            for (int i = 0; i < m_headSpriteDic.Count; i++)
            {
                Destroy(m_headSpriteDic[i]);
            }
            m_headSpriteDic.Clear();
        }
    }

    private void clearLightSpriteList()
    {
        if (null != m_lightSpriteList)
        {
            for (int i = 0; i < m_lightSpriteList.Count; i++)
            {
                Destroy(m_lightSpriteList[i]);
            }
            m_lightSpriteList.Clear();
        }
    }

    public void clearLotteryScrapeArea()
    {
        if (null != m_lotteryTicketArea)
        {
            // Destroys the panel along with its children and drops the reference, so a repeated
            // call does nothing.
            Destroy(m_lotteryTicketArea);
            m_lotteryTicketArea = null;
        }
    }

    /// <summary>
    /// Maps an animal ID to the name used both for the object and for the atlas sprite.
    /// ANIMAL_ID_LARGENUMPIG reuses "pig", and an unlisted ID yields an empty name.
    /// </summary>
    private string checkNameFromAnimalId(int id)
    {
        string name = string.Empty;
        switch (id)
        {
            case AnimalId.ANIMAL_ID_GOLDMOUSE:
                name = "goldMouse";
                break;
            case AnimalId.ANIMAL_ID_OX:
                name = "ox";
                break;
            case AnimalId.ANIMAL_ID_TIGER:
                name = "tiger";
                break;
            case AnimalId.ANIMAL_ID_HARE:
                name = "hare";
                break;
            case AnimalId.ANIMAL_ID_DRAGON:
                name = "dragon";
                break;
            case AnimalId.ANIMAL_ID_SNAKE:
                name = "snake";
                break;
            case AnimalId.ANIMAL_ID_HORSE:
                name = "horse";
                break;
            case AnimalId.ANIMAL_ID_GOAT:
                name = "goat";
                break;
            case AnimalId.ANIMAL_ID_MONKEY:
                name = "monkey";
                break;
            case AnimalId.ANIMAL_ID_CHICKEN:
                name = "chicken";
                break;
            case AnimalId.ANIMAL_ID_DOG:
                name = "dog";
                break;
            case AnimalId.ANIMAL_ID_PIG:
                name = "pig";
                break;
            case AnimalId.ANIMAL_ID_FOX:
                name = "fox";
                break;
            case AnimalId.ANIMAL_ID_COON:
                name = "coon";
                break;
            case AnimalId.ANIMAL_ID_PANTHER:
                name = "panther";
                break;
            case AnimalId.ANIMAL_ID_SMALLLION:
                name = "smallLion";
                break;
            case AnimalId.ANIMAL_ID_BIGLION:
                name = "bigLion";
                break;
            case AnimalId.ANIMAL_ID_LARGENUMPIG:
                name = "pig";
                break;
            case AnimalId.ANIMAL_ID_GOLDENHORSE:
                name = "goldHorse";
                break;
            case AnimalId.ANIMAL_ID_ORANG:
                name = "orang";
                break;
        }
        return name;
    }

    public static LotteryTicketResult_mono instance
    {
        get { return m_instance; }
    }
}
