/*
 * Stores per-user flags that decide whether various tips appear, loaded from and saved to
 * tipsConfig.xml. The file has a Root element holding one tips element per USER_ID. The instance
 * property gives access to one lazily created object. ReadCfg resets every flag to true once Root
 * is found and then overrides the flags from the matching user's attributes, which are stored as
 * "1" or "0". WriteCfg writes the current flags back into that user's element, creating the
 * element or any missing attributes, and saves the file under Application.streamingAssetsPath.
 * mIsShow is also cleared when the saved day stamp equals today's.
 */
using System;
using System.Xml;
using UnityEngine;

public class TipsConfig
{
    /// <summary>
    /// Created on the first read of instance and never replaced afterwards.
    /// </summary>
    private static TipsConfig s_instance = null;

    /// <summary>
    /// 开启时间下tips，如果不等于当前日期就要显示.
    /// </summary>
    public bool mIsShow;

    /// <summary>
    /// 加分箱是否显示了击中动物tips
    /// </summary>
    public bool mFtHitedAnimal;

    /// <summary>
    /// 加分箱是否显示了子弹未收回的tips.
    /// </summary>
    public bool mFtFailedToGot;

    /// <summary>
    /// 是否显示过小狮子出现的tips.
    /// </summary>
    public bool mFtLittleLionAppear;

    /// <summary>
    /// 是否显示过奖券池以满的tips.
    /// </summary>
    public bool mFtLotteryFull;

    /// <summary>
    /// 是否显示过渠道tips.
    /// </summary>
    public bool mFtQcTips;

    /// <summary>
    /// 是否显示过房间奖池满.
    /// </summary>
    public bool mFtRoomJackpot;

    /// <summary>
    /// 钻石抽奖是否开启倒计时Tips.
    /// </summary>
    public bool mFtSgCountdown;

    /// <summary>
    /// 点击极速抽奖的tips.
    /// </summary>
    public bool mFtSpecialEnergy;

    /// <summary>
    /// 加分箱是否显示击中动物显示的收到子弹tips.
    /// </summary>
    public bool mFtSuccessToGot;

    /// <summary>
    /// 加分箱是否显示了收到奖券的的tips.
    /// </summary>
    public bool mFtlotteryCount;

    /// <summary>
    /// 加入奖池为满tips.
    /// </summary>
    public bool mAddedJackpot;

    /// <summary>
    /// 点击炼金图标可合成tips.
    /// </summary>
    public bool mFtSyntheEnable;

    /// <summary>
    /// 弹出邀请红中生财对战游戏框
    /// </summary>
    public bool mInviteFpGame;

    /// <summary>
    /// 红中生财第一次进游戏
    /// </summary>
    public bool mFpFirstTips;

    /// <summary>
    /// Persisted as the QUICK_LV_UP_TIPS attribute.
    /// </summary>
    public bool mOneKeyLvUp;

    /// <summary>
    /// Persisted as the QUIT_GAME_NO_TIPS attribute.
    /// </summary>
    public bool mQuitGameNoTips;

    /// <summary>
    /// Persisted as the BUY_COIN_NO_TIPS attribute.
    /// </summary>
    public bool mBuyCoinNoTips;
   

    /// <summary>
    /// The constructor is private, so instance is the only way to get the object. mQuitGameNoTips
    /// and mBuyCoinNoTips are not assigned here and keep the C# default of false, so every flag
    /// reads false until ReadCfg finds the file's Root.
    /// </summary>
    private TipsConfig()
    {
        mIsShow = false;
        mFtHitedAnimal = false;
        mFtFailedToGot = false;
        mFtLittleLionAppear = false;
        mFtlotteryCount = false;
        mFtLotteryFull = false;
        mFtQcTips = false;
        mFtRoomJackpot = false;
        mFtSgCountdown = false;
        mFtSpecialEnergy = false;
        mFtSuccessToGot = false;
        mAddedJackpot = false;
        mFtSyntheEnable = false;
        mInviteFpGame = false;
        mFpFirstTips = false;
        mOneKeyLvUp = false;

        
    }

    /// <summary>
    /// Loads the flags for the tips element whose USER_ID equals useData's dwUserID. A null useData
    /// is logged and leaves every flag unchanged.
    /// </summary>
    public void ReadCfg(GlobalDef.tagUserData useData)
    {
        if (useData == null)
        {
			UnityEngine.Debug.LogError("ReadGuideSetting usedata == null");
			return;
        }

        // WriteCfg loads the document the same way before changing it.
        XmlDocument doc = Com.GetXmlDocumentFromPack("tipsConfig.xml");
        XmlNode root = doc.SelectSingleNode("Root");
        
        // Without a Root element every flag keeps its previous value.
        if (root != null)
        {
            // Only direct tips children of Root are examined.
            XmlNodeList nodeList = root.SelectNodes("tips");
            // Every flag becomes true before the loop, so a user with no tips element, or an
            // element missing a given attribute, gets true for that flag. For example, an element
            // holding only USER_ID, IS_SHOW and DAY_TIME leaves the other seventeen flags true.
            mIsShow = true;
            mFtHitedAnimal = true;
            mFtFailedToGot = true;
            mFtLittleLionAppear = true;
            mFtlotteryCount = true;
            mFtLotteryFull = true;
            mFtQcTips = true;
            mFtRoomJackpot = true;
            mFtSgCountdown = true;
            mFtSpecialEnergy = true;
            mFtSuccessToGot = true;
            mAddedJackpot = true;
            mFtSyntheEnable = true;
            mInviteFpGame = true;
            mFpFirstTips = true;
            mOneKeyLvUp = true;
            mQuitGameNoTips = true;
            mBuyCoinNoTips = true;
            
            foreach (XmlNode node in nodeList)
            {
                if (node != null)
                {
                    // These local-player checks repeat for every node and return early with the
                    // flags already reset to true, even though the match below uses useData and
                    // not the local player.
                    if (GameStatics.instance.getLocalPlayer() == null)
                    {
                        UnityEngine.Debug.LogError("GameStatics.instance.getLocalPlayer() == null");
                        return;
                    }

                    if (GameStatics.instance.getLocalPlayer().userData == null)
                    {
                        UnityEngine.Debug.LogError("GameStatics.instance.getLocalPlayer().userData == null");
                        return;
                    }

                    // USER_ID is read without a null check, so every element visited before the
                    // match must carry it. The comparison is plain string equality with dwUserID's
                    // ToString text.
                    if (node.Attributes["USER_ID"].Value == useData.dwUserID.ToString())
                    {
                        // IS_SHOW is parsed as a float and any positive value counts as shown. It
                        // is read without a null check, so the matched element must carry it.
                        mIsShow = float.Parse(node.Attributes["IS_SHOW"].Value) > 0 ? true : false;
                        if (mIsShow)
                        {
                            // The day stamp joins year, month and day with no separator or
                            // padding, the same way WriteCfg builds DAY_TIME. When it equals the
                            // stored value, mIsShow is cleared, so once a write has stamped today
                            // the tip stays hidden for the rest of that day. DAY_TIME is read
                            // unchecked whenever IS_SHOW is positive.
                            System.DateTime time = System.DateTime.Now;
                            string dataTime;
                            dataTime = time.Year + time.Month.ToString() + time.Day;
                            mIsShow = dataTime == node.Attributes["DAY_TIME"].Value ? false : true; 
                        }

                        // Each remaining attribute is optional. A present value goes through
                        // int.Parse, so text such as "1.0" throws, unlike IS_SHOW, which accepts
                        // floats. A positive value gives true, and zero or a negative value gives
                        // false.
                        if (node.Attributes["FT_HIT_ANIMAL"] != null)
                        {
                            mFtHitedAnimal = int.Parse(node.Attributes["FT_HIT_ANIMAL"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_NOT_GOT"] != null)
                        {
                            mFtFailedToGot = int.Parse(node.Attributes["FT_NOT_GOT"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_LION_APPEAR"] != null)
                        {
                            mFtLittleLionAppear = int.Parse(node.Attributes["FT_LION_APPEAR"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_LOTTERY_COUNT"] != null)
                        {
                            mFtlotteryCount = int.Parse(node.Attributes["FT_LOTTERY_COUNT"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_LOTTERY_FULL"] != null)
                        {
                            mFtLotteryFull = int.Parse(node.Attributes["FT_LOTTERY_FULL"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_QC_TIPS"] != null)
                        {
                            mFtQcTips = int.Parse(node.Attributes["FT_QC_TIPS"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_ROOM_JACKPOT"] != null)
                        {
                            mFtRoomJackpot = int.Parse(node.Attributes["FT_ROOM_JACKPOT"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_CD"] != null)
                        {
                            mFtSgCountdown = int.Parse(node.Attributes["FT_CD"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_SPECIAL_ENERGY"] != null)
                        {
                            mFtSpecialEnergy = int.Parse(node.Attributes["FT_SPECIAL_ENERGY"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_GOT"] != null)
                        {
                            mFtSuccessToGot = int.Parse(node.Attributes["FT_GOT"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["ADD_JACKPOT"] != null)
                        {
                            mAddedJackpot = int.Parse(node.Attributes["ADD_JACKPOT"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_SYNTHE_ENABLE"] != null)
                        {
                            mFtSyntheEnable = int.Parse(node.Attributes["FT_SYNTHE_ENABLE"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_INVITE_FP_GAME"] != null)
                        {
                            mInviteFpGame = int.Parse(node.Attributes["FT_INVITE_FP_GAME"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["FT_FP_FIRST_TIPS"] != null)
                        {
                            mFpFirstTips = int.Parse(node.Attributes["FT_FP_FIRST_TIPS"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["QUICK_LV_UP_TIPS"] != null)
                        {
                            mOneKeyLvUp = int.Parse(node.Attributes["QUICK_LV_UP_TIPS"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["QUIT_GAME_NO_TIPS"] != null)
                        {
                            mQuitGameNoTips = int.Parse(node.Attributes["QUIT_GAME_NO_TIPS"].Value) > 0 ? true : false;
                        }

                        if (node.Attributes["BUY_COIN_NO_TIPS"] != null)
                        {
                            mBuyCoinNoTips = int.Parse(node.Attributes["BUY_COIN_NO_TIPS"].Value) > 0 ? true : false;
                        }

                        // Reading stops at the first match, so later elements with the same
                        // USER_ID are ignored.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the current flags into useData's element and saves the whole document. A null useData
    /// or a missing Root is logged and returns without saving.
    /// </summary>
    public void WriteCfg(GlobalDef.tagUserData useData)
    {
        if (useData == null)    
        {
            UnityEngine.Debug.LogWarning("ReadGuideSetting usedata == null");
            return;
        }

        // The document is reloaded on each call and only this user's element is changed, so other
        // users' elements are saved back as loaded.
        XmlDocument doc = Com.GetXmlDocumentFromPack("tipsConfig.xml");
        XmlNode root = doc.SelectSingleNode("Root");
        if (root == null)
        {
            UnityEngine.Debug.LogError("load error.");
            return;
        }

        XmlNodeList nodeList = root.SelectNodes("tips");
        // Records whether a matching element was updated, which decides below whether a new
        // element is appended.
        bool isexit = false;

        foreach (XmlNode node in nodeList)
        {
            // As in ReadCfg, these checks repeat for every node, and a null local player or
            // userData stops the whole write without saving.
            if (GameStatics.instance.getLocalPlayer() == null)
            {
                UnityEngine.Debug.LogError("GameStatics.instance.getLocalPlayer() == null");
                return;
            }

            if (GameStatics.instance.getLocalPlayer().userData == null)
            {
                UnityEngine.Debug.LogError("GameStatics.instance.getLocalPlayer().userData == null");
                return;
            }

            // Matching uses useData, and every element visited before the match must carry
            // USER_ID.
            if (node.Attributes["USER_ID"].Value == useData.dwUserID.ToString())
            {
                // Each attribute is updated in place when present and otherwise appended through
                // createAttribute, so an element missing some attributes gains them without its
                // other attributes being touched.
                if (node.Attributes["IS_SHOW"] != null)
                {
                    // Flags are stored as "1" or "0", which ReadCfg reads back as positive or
                    // non-positive integers.
                    node.Attributes["IS_SHOW"].Value = mIsShow ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "IS_SHOW", mIsShow ? "1" : "0");
                }

                // DAY_TIME is always refreshed to today's stamp, which is what lets ReadCfg hide
                // mIsShow for the rest of the day.
                System.DateTime time = System.DateTime.Now;

                if (node.Attributes["DAY_TIME"] != null)
                {
                    node.Attributes["DAY_TIME"].Value = time.Year + time.Month.ToString() + time.Day;
                }
                else
                {
                    createAttribute(doc, node, "DAY_TIME", time.Year + time.Month.ToString() + time.Day);
                }

                if (node.Attributes["FT_HIT_ANIMAL"] != null)
                {
                    node.Attributes["FT_HIT_ANIMAL"].Value = mFtHitedAnimal ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_HIT_ANIMAL", mFtHitedAnimal ? "1" : "0");  
                }

                if (node.Attributes["FT_NOT_GOT"] != null)
                {
                    node.Attributes["FT_NOT_GOT"].Value = mFtFailedToGot ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_NOT_GOT", mFtFailedToGot ? "1" : "0");
                }

                if (node.Attributes["FT_LION_APPEAR"] != null)
                {
                    node.Attributes["FT_LION_APPEAR"].Value = mFtLittleLionAppear ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_LION_APPEAR", mFtLittleLionAppear ? "1" : "0");
                }

                if (node.Attributes["FT_LOTTERY_COUNT"] != null)
                {
                    node.Attributes["FT_LOTTERY_COUNT"].Value = mFtlotteryCount ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_LOTTERY_COUNT", mFtlotteryCount ? "1" : "0");
                }

                if (node.Attributes["FT_LOTTERY_FULL"] != null)
                {
                    node.Attributes["FT_LOTTERY_FULL"].Value = mFtLotteryFull ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_LOTTERY_FULL", mFtLotteryFull ? "1" : "0");
                }

                if (node.Attributes["FT_QC_TIPS"] != null)
                {
                    node.Attributes["FT_QC_TIPS"].Value = mFtQcTips ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_QC_TIPS", mFtQcTips ? "1" : "0");
                }

                if (node.Attributes["FT_ROOM_JACKPOT"] != null)
                {
                    node.Attributes["FT_ROOM_JACKPOT"].Value = mFtRoomJackpot ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_ROOM_JACKPOT", mFtRoomJackpot ? "1" : "0");
                }

                if (node.Attributes["FT_CD"] != null)
                {
                    node.Attributes["FT_CD"].Value = mFtSgCountdown ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_CD", mFtSgCountdown ? "1" : "0");
                }

                if (node.Attributes["FT_SPECIAL_ENERGY"] != null)
                {
                    node.Attributes["FT_SPECIAL_ENERGY"].Value = mFtSpecialEnergy ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_SPECIAL_ENERGY", mFtSpecialEnergy ? "1" : "0");
                }

                if (node.Attributes["FT_GOT"] != null)
                {
                    node.Attributes["FT_GOT"].Value = mFtSuccessToGot ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_GOT", mFtSuccessToGot ? "1" : "0");
                }

                if (node.Attributes["ADD_JACKPOT"] != null)
                {
                    node.Attributes["ADD_JACKPOT"].Value = mAddedJackpot ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "ADD_JACKPOT", mAddedJackpot ? "1" : "0");
                }

                if (node.Attributes["FT_SYNTHE_ENABLE"] != null)
                {
                    node.Attributes["FT_SYNTHE_ENABLE"].Value = mFtSyntheEnable ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_SYNTHE_ENABLE", mFtSyntheEnable ? "1" : "0");
                }

                if (node.Attributes["FT_INVITE_FP_GAME"] != null)
                {
                    node.Attributes["FT_INVITE_FP_GAME"].Value = mInviteFpGame ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_INVITE_FP_GAME", mInviteFpGame ? "1" : "0");
                }

                if (node.Attributes["FT_FP_FIRST_TIPS"] != null)
                {
                    node.Attributes["FT_FP_FIRST_TIPS"].Value = mFpFirstTips ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "FT_FP_FIRST_TIPS", mFpFirstTips ? "1" : "0");
                }

                if (node.Attributes["QUICK_LV_UP_TIPS"] != null)
                {
                    node.Attributes["QUICK_LV_UP_TIPS"].Value = mOneKeyLvUp ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "QUICK_LV_UP_TIPS", mOneKeyLvUp ? "1" : "0");
                }


                if (node.Attributes["QUIT_GAME_NO_TIPS"] != null)
                {
                    node.Attributes["QUIT_GAME_NO_TIPS"].Value = mQuitGameNoTips ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "QUIT_GAME_NO_TIPS", mQuitGameNoTips ? "1" : "0");
                }

                if (node.Attributes["BUY_COIN_NO_TIPS"] != null)
                {
                    node.Attributes["BUY_COIN_NO_TIPS"].Value = mBuyCoinNoTips ? "1" : "0";
                }
                else
                {
                    createAttribute(doc, node, "BUY_COIN_NO_TIPS", mBuyCoinNoTips ? "1" : "0");
                }

                // Only the first matching element is updated.
                isexit = true;
                break;
            }
        }

        // A user with no element gets a new one carrying twenty attributes: USER_ID, IS_SHOW,
        // DAY_TIME and the seventeen other flags.
        if (!isexit)
        {
            XmlElement element = doc.CreateElement("tips");
            // The new element takes its USER_ID from the local player's userData, not from
            // useData.
            element.SetAttribute("USER_ID", GameStatics.instance.getLocalPlayer().userData.dwUserID.ToString());
            element.SetAttribute("IS_SHOW", mIsShow ? "1" : "0");
            System.DateTime time = System.DateTime.Now;
            element.SetAttribute("DAY_TIME", time.Year + time.Month.ToString() + time.Day);
            element.SetAttribute("FT_HIT_ANIMAL", mFtHitedAnimal ? "1" : "0");
            element.SetAttribute("FT_NOT_GOT", mFtFailedToGot ? "1" : "0");
            element.SetAttribute("FT_LION_APPEAR", mFtLittleLionAppear ? "1" : "0");
            element.SetAttribute("FT_LOTTERY_COUNT", mFtlotteryCount ? "1" : "0");
            element.SetAttribute("FT_LOTTERY_FULL", mFtLotteryFull ? "1" : "0");
            element.SetAttribute("FT_QC_TIPS", mFtQcTips ? "1" : "0");
            element.SetAttribute("FT_ROOM_JACKPOT", mFtRoomJackpot ? "1" : "0");
            element.SetAttribute("FT_CD", mFtSgCountdown ? "1" : "0");
            element.SetAttribute("FT_SPECIAL_ENERGY", mFtSpecialEnergy ? "1" : "0");
            element.SetAttribute("FT_GOT", mFtSuccessToGot ? "1" : "0");
            element.SetAttribute("ADD_JACKPOT", mAddedJackpot ? "1" : "0");
            element.SetAttribute("FT_SYNTHE_ENABLE", mFtSyntheEnable ? "1" : "0");
            element.SetAttribute("FT_INVITE_FP_GAME", mInviteFpGame ? "1" : "0");
            element.SetAttribute("FT_FP_FIRST_TIPS", mFpFirstTips ? "1" : "0");
            element.SetAttribute("QUICK_LV_UP_TIPS", mOneKeyLvUp ? "1" : "0");
            element.SetAttribute("QUIT_GAME_NO_TIPS", mQuitGameNoTips ? "1" : "0");
            element.SetAttribute("BUY_COIN_NO_TIPS", mBuyCoinNoTips ? "1" : "0");

            // DocumentElement is the same Root found above, because SelectSingleNode("Root") on
            // the document matches only a top-level element.
            doc.DocumentElement.AppendChild(element);
        }

        // The full document, including every other user's element, is written to tipsConfig.xml
        // under Application.streamingAssetsPath, replacing that file.
        string filename = Application.streamingAssetsPath + "/tipsConfig.xml";
        doc.Save(filename);     
    }

    /// <summary>
    /// Appends a new attribute to node, and it is called only when the attribute is absent, so no
    /// duplicate name is added.
    /// </summary>
    private void createAttribute(XmlDocument doc, XmlNode node, string name, string val)
    {
        XmlAttribute att = doc.CreateAttribute(name);
        att.Value = val;
        node.Attributes.Append(att);
    }

    /// <summary>
    /// Creates the shared object on first access and returns that same object afterwards, with all
    /// flags false until ReadCfg runs.
    /// </summary>
    public static TipsConfig instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new TipsConfig();
            }
            return s_instance;
        }
    }
}
