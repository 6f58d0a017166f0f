/*
 * Turns a server list of reward items into on-screen tips, and applies some of those rewards to
 * local counters. createColloctFlowerReward switches on each item's ID. Gold and tickets only
 * produce text, while scratch cards and the two stone kinds also add to counters. The four join
 * IDs give fixed messages, and any other ID goes to disposeReward as a stamp. A stamp updates
 * ColloctFlowerData and, for even flower keys, plays a stamp animation whose end triggers a camera
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ColloctFlowerReward_mono : MonoBehaviour
{
    // Reward item ids of the activity (the server's prop ids, as Weibo.parseWeiboConfig reads them); the lottery's grades keep the global RewardType.
    enum RewardType { GOLD = 1, TICKET = 2, GREEN = 101, YELLOW = 102, LOTTERY = 302, ALL_JOIN = 15000, SPECIAL_JOIN, FIRST_50_JOIN, OVER_ALL_50_JOIN }

    private static ColloctFlowerReward_mono m_instance = null;

    private UIAtlas m_colloctFlowerAtlas;
    RewardTipList_mono m_rewardMono;

    void Awake()
    {
        m_instance = this;
        // Requires ColloctFlower_mono to exist already. A missing atlas is only logged, and setup
        // continues.
        m_colloctFlowerAtlas = ColloctFlower_mono.instance.ColloctFlowerAtlas;
        if (null == m_colloctFlowerAtlas)
        {
            Debug.LogError("Error : cf reward_Mono Atlas == null : Error 240 --TL");
        }

        // Every tip in this file goes through this one list component, added to this object.
        m_rewardMono = gameObject.AddComponent<RewardTipList_mono>();
        m_rewardMono.setRewardTipMode(RewardTipList_mono.TipRemoveMode.Remove_Group, 3);

    }

    // Use this for initialization
    void Start()
    {
        // When the main flower window is about to hide, the pending reward tips are destroyed.
        ColloctFlower_mono.instance.wndHideBefore = m_rewardMono.destroyTip;
    }

    // Update is called once per frame
    void Update()
    {

    }

    //application
    //param : reward 奖励列表 奖励id 参考表：表格word文件>collect_flower_partake_reward_idx
    //		：根据奖励ID区分奖励类型，并发送给其他脚本执行	
    //return:void
    public void createColloctFlowerReward(List<cfRewardItem> reward)
    {
        // Fetched once for the whole list, since the green and yellow stone cases both add to it.
        SyntheElementsData eData = GameStatics.instance.getLocalPlayer().CurSyntheElementsData;
        Com.Assert(null != eData, "SyntheElementsData is NULL");
        foreach (cfRewardItem item in reward)
        {
            //构建提示语句
            string rewardContent = string.Empty; //单次奖励
            switch (item.ID)
            {
                case (int)RewardType.GOLD:
                    // 奖励为 金币
                    rewardContent = string.Format("[ffff00]获得金币:{0}", item.Nums);
                    break;
                case (int)RewardType.TICKET:
                    // 奖励为 奖券
                    rewardContent = string.Format("[ffff00]获得奖券:{0}", item.Nums);
                    break;
                case (int)RewardType.LOTTERY:
                    // 奖励为 刮刮卡
                    rewardContent = string.Format("[ffff00]获得免费刮刮卡:{0}张", item.Nums);
                    // Scratch-card rewards add directly to the lottery's free scrape count.
                    LotteryTicketBehaviour_mono.instance.freeScrapeNums += item.Nums;
                    break;
                case (int)RewardType.GREEN:
                    // 奖励为 绿宝珠
                    rewardContent = string.Format("[ffff00]获得绿宝珠:{0}个", item.Nums);
                    eData.GreenStoneNum += item.Nums;
                    break;
                case (int)RewardType.YELLOW:
                    // 奖励为 黄宝珠
                    rewardContent = string.Format("[ffff00]获得黄宝珠:{0}个", item.Nums);
                    eData.YellowStoneNum += item.Nums;
                    break;
                case (int)RewardType.ALL_JOIN: //普通奖励
                    rewardContent = string.Format("[ff00ff]印花普通发奖");             
                    break;
                case (int)RewardType.SPECIAL_JOIN: //满足一定条件的成功用户奖励	
                    rewardContent = string.Format("[ff00ff]收集到2S印花发奖");                                  
                    break;
                case (int)RewardType.FIRST_50_JOIN: //先到前50名用户奖励
                    rewardContent = string.Format("[ff00ff]先到前50名2S印花发奖");              
                    break;
                case (int)RewardType.OVER_ALL_50_JOIN: //用户最终前50排行奖励
                    rewardContent = string.Format("[ff00ff]印花最终排名前50名发奖");
                    break;
                default: //印花...
                    // Any unlisted ID is treated as a stamp; outside the stamp range,
                    // disposeReward returns an empty string.
                    rewardContent = disposeReward(item.ID, item.Nums);
                    break;
            }
            // One tip per item, built with the item's mark, even when the text came back empty.
            m_rewardMono.createRewardTip(m_colloctFlowerAtlas, "cfRewardBg", rewardContent,
                new Vector3(0.0f, 0.0f, -0.5f), new Vector3(0, -200, -0.0f), new Vector3(0, 100, -0), item.mark, UIWidget.Pivot.Center);

        }
    }

    /// <summary>
    /// Desposes the reward.处理奖励 接收服务器消息
    /// </summary>
    /// <returns>The reward.</returns>
    /// <param name="rewardID">Reward I.</param>
    /// <param name="getNums">Get nums.</param>
    private string disposeReward(int rewardID, int getNums)
    {
        string val = string.Empty;

        // Accepts only IDs between the England and Cuba stamp values, inclusive.
        if (rewardID >= (int)colloctFlowerEnum.ENGLAND_STAMP && rewardID <= (int)colloctFlowerEnum.CUBA_STAMP)
        {
            // A stamp comes as 10000 + the flower's key (101 to 124).
            int flowerID = rewardID - 10000;
            val = string.Format("[ff00ff]获得 " + colloctFlowerString.instance.getFlowerName(flowerID) + " 印花:{0}个", getNums);
            // Records the stamp count against the flower before any animation plays.
            ColloctFlowerData.instance.changFlowerAchData(flowerID, getNums);

            //播放印花动画
            playStampAni(flowerID);
        }
        else
        {
            Debug.LogError("Error : the rewardID is not in the rang(10101,10124)! Error 241 --TL");
        }
        return val;
    }

    /// <summary>
    /// 播放盖印章动画
    /// </summary>
    /// <param name="flowerID">Flower ID.</param>
    private void playStampAni(int flowerID)
    {
        // Only even flower keys animate. For example, 101 returns here and 102 plays.
        if (flowerID % 2 == 1)
        {
            return;
        }
        char key = ColloctFlowerData.instance.getFlowerTeskKey(flowerID);

        Vector3 pos = new Vector3(-200, 72, -1);
        // Task B stamps land at x -70; every other key lands at x -200.
        if (key == (char)colloctFlowerEnum.TESK_CHARS.TESK_B)
        {
            pos = new Vector3(-70, 72, -1);
        }
        // Adds a new animation component for each stamp, so several stamps in one reward list each
        // get their own.
        DynamicPlayAni_mono playAni = gameObject.AddComponent<DynamicPlayAni_mono>() as DynamicPlayAni_mono;
        playAni.setDelayTime(0.5f);
        playAni.playAni2("stamp01", (int)ATLAS_ID.COMMON, new Vector3(415, 411, 1), pos
            , 6, false, true, UIWidget.Pivot.Center, true);
        // When the stamp animation ends, camareShake runs.
        playAni.onFinishedPlay = camareShake;
    }

    /// <summary>
    /// 印章动画播完 计时 播放摄像机动画
    /// </summary>
    /// <param name="aniObj"></param>
    void camareShake(DynamicPlayAni_mono aniObj)
    {
        // Uses the main camera's Animation component and asserts that it exists before playing the
        // "dp_camera" clip.
        Animation ani = Camera.mainCamera.animation;
        Com.Assert(ani != null, "ani == null");
        ani.Play("dp_camera");
    }
    
    public static ColloctFlowerReward_mono instance
    {
        get
        {
            return m_instance;
        }
    }
}
