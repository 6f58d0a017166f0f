/*
 * Runs social sharing and authorization through a remote connection, then reads back the reward
 * and daily-config packets that follow. A single lazily created Weibo instance subscribes to
 * game-info changes and sends the local nickname once, when the local player's chair reports
 * PlayerCome. shareWeibo and weiboAuthorize record the current platform and action in shared
 * fields. onWeiboShareCompleted later reads those fields to choose the tip text and the mark sent
 * back by sendWeiboReslut. gainWeiboReward and gainWeiboConfig fill the WeiboReward holder and the
 * config rows from incoming packets, and parseWeiboConfig turns one config row into display text.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class Weibo : IGameInfoSubscriber {
  // Share types set before sharing (Weibo.type); the other callers pass the numbers.
  public enum Weibo_E { QC_E = 5 };

  /// <summary>
  /// Created on first access to instance; the constructor registers it with GameStatics, so it
  /// receives gameInfoChanged from then on.
  /// </summary>
  private static Weibo m_instance;

  /// <summary>
  /// Starts at WT_WEIBO_COUNT until a share is requested. onReslut0 treats any value other than
  /// WT_TENCENT as the second platform.
  /// </summary>
  private enWeiboType m_weiboType;

  private enWeiboAction m_weiboAction;

  /// <summary>
  /// Cleared when a share is sent and set again only by the result handlers for codes 0, 1–5 and
  /// 10. While it is false, shareWeibo does nothing.
  /// </summary>
  private bool m_isCanShare = true;

  /// <summary>
  /// Set once the nickname packet is sent, so later PlayerCome events for the local chair send
  /// nothing more.
  /// </summary>
  private bool m_isInitFinshed = false;

  /// <summary>
  /// Kept at -1 until a caller sets type. Sent as the mark after a successful share and passed to
  /// createRewardTips.
  /// </summary>
  private int m_type = -1;

  private WeiboReward m_weiboReward = new WeiboReward();

  private string m_sharePath;

  private string m_shareStr;

  /// <summary>
  /// One inner list per '-'-separated segment of the config string received in gainWeiboConfig.
  /// </summary>
  private List<List<WeibRewardItem>> m_weiboConfig = new List<List<WeibRewardItem>>();

  private Weibo() {
    m_weiboType = enWeiboType.WT_WEIBO_COUNT;
    m_weiboAction = enWeiboAction.WB_ACTION_NONE;
    GameStatics.instance.addGameInfoSubscriber(this);
  }

  public static Weibo instance {
    get {
      if (m_instance == null) {
        m_instance = new Weibo();
      }
      return m_instance;
    }
  }

  public enWeiboType weiboType {
    get {
      return m_weiboType;
    }
  }

  public enWeiboAction weiboAction {
    get {
      return m_weiboAction;
    }
  }

  public WeiboReward weiboReward {
    get {
      return m_weiboReward;
    }
  }

  public int type {
    get {
      return m_type;
    }
    set {
      m_type = value;
    }
  }

  public List<List<WeibRewardItem>> weiboConfig{
    get
    {
    return m_weiboConfig;
    }
  }

  /// <summary>
  /// Only PlayerCome for the local player's chair triggers initialisation; every other change code
  /// is ignored.
  /// </summary>
  public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param) {
    switch (typCode) {
      case GameInfoChangeTypeCode.PlayerCome:
        if (chairID == GameStatics.instance.mechairID) {
            initWeiboParm();
        }
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// 微博初始化,需要昵称
  /// </summary>
  public void initWeiboParm() {
    // If the local player or its userData is still null, nothing is sent and the flag stays false,
    // so the next PlayerCome tries again.
    if (!m_isInitFinshed) {
      var local = GameStatics.instance.getLocalPlayer();
      if (local != null && local.userData != null) {
        string playerName = local.userData.szName;// 玩家昵称
        // The payload is an int byte count followed by each GB2312 byte written one at a time; the
        // same layout is used for strings in shareWeibo.
        var package = new IPCPackageWritter(100, 50000);

        var nameByte = MemoryUtil.gb2312encoding.GetBytes(playerName);

        package.write(nameByte.Length);
        for (int i = 0; i < nameByte.Length; i++) {
          package.write(nameByte[i]);
        }
        GameKernalObjects.remoteConnection.sendRemotePackage(package);
        m_isInitFinshed = true;
        Debug.LogWarning("Warning : weibo : type = " + m_type + ": initWeiboParm() is sucessful! -- TL");
      }
    }
  }

  /// <summary>
  /// 微博分享
  /// </summary>
  public void shareWeibo(enWeiboType weiboType,string str,string path) {
    if (m_isCanShare) {
      // Returns while the authorize window is open, before the flag is cleared, so a later call
      // can still share.
      if (GameLogicUtil.IsWeiboAuthorizeWndActive()) {
        return;
      }

      m_isCanShare = false;
      m_weiboType = weiboType;
      m_shareStr = str;
      m_sharePath = path;
      m_weiboAction = enWeiboAction.WB_ACTION_SENDWEIBO;

      // The animation created here is removed in onWeiboShareCompleted, whatever result code
      // arrives.
      WeiboShare_mono.instance.createShareAni();

      // The posted text is the caller's string with resource string 20001 appended. m_shareStr
      // itself is kept without that suffix.
      var rewardStr = m_shareStr;
      rewardStr += I18NReposite.instance.getResString(20001);

      var package = new IPCPackageWritter(100, 50001);
      package.write((int)weiboType);
      package.write(1);

      byte[] strBytes = MemoryUtil.gb2312encoding.GetBytes(rewardStr);
      package.write(strBytes.Length);
      for (int i = 0; i < strBytes.Length; i++) {
        package.write(strBytes[i]);
      }

      strBytes = MemoryUtil.gb2312encoding.GetBytes(m_sharePath);
      package.write(strBytes.Length);
      for (int i = 0; i < strBytes.Length; i++) {
        package.write(strBytes[i]);
      }

      GameKernalObjects.remoteConnection.sendRemotePackage(package);

      Debug.Log("Log : weibo : type = " + m_type + ": shareWeibo() -- TL");
    }
  }

  /// <summary>
  /// 微博授权
  /// </summary>
  private void weiboAuthorize(enWeiboType weiboType) {
    if (GameLogicUtil.IsWeiboAuthorizeWndActive()) {
      return;
    }
    // Recording the action here lets a later result 0 be reported as an authorization success with
    // mark 1, instead of a share.
    m_weiboAction = enWeiboAction.WB_ACTION_AUTHORIZE;
    var package = new IPCPackageWritter(100, 50001);
    package.write((int)weiboType);
    package.write(2);
    GameKernalObjects.remoteConnection.sendRemotePackage(package);
    Debug.Log("Log : weibo : type = " + m_type + ": Authorize() -- TL");
  }

  /// <summary>
  /// 微博分享结果
  /// 0:分享成功，隐藏分享页面
  /// 10:授权失败，要重新授权
  /// </summary>
  public void onWeiboShareCompleted(int weiboReslut) {
    Debug.Log("Log : weibo : weibo type = " + m_type + ": onWeiboShareCompleted() : weiboReslut =" + weiboReslut + "-- TL");
    WeiboShare_mono.instance.destroyShareAni();

    // Codes 1–5 are failures and 10 starts re-authorization. Any other code only removes the
    // animation and leaves m_isCanShare unchanged.
    switch (weiboReslut) {
      case 0:
        onReslut0();
        break;
      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
        onResulteOther();
        break;
      case 10:
        onReslut10();
        break;
    }
  }

  private void onReslut0() {
    m_isCanShare = true;
    // Only the tip text differs between the two branches. A share sends m_type as the mark, and an
    // authorization sends 1.
    if (m_weiboType == enWeiboType.WT_TENCENT) {
      if (m_weiboAction == enWeiboAction.WB_ACTION_SENDWEIBO) {
        WeiboShare_mono.instance.createTip("[ffff00]成功分享到腾讯微博！", 23);
        this.sendWeiboReslut(m_type);
        Debug.LogWarning("Warning : weibo : WT_TENCENT is Share Succeed ! --TL");
      }
      else if (m_weiboAction == enWeiboAction.WB_ACTION_AUTHORIZE) {
        WeiboShare_mono.instance.createTip("[ffff00]腾讯微博授权成功！", 23);
        this.sendWeiboReslut(1);
        Debug.LogWarning("Warning : weibo : WT_TENCENT is Authorize Succeed ! --TL");
      }
    }
    else {
      if (m_weiboAction == enWeiboAction.WB_ACTION_SENDWEIBO) {
        WeiboShare_mono.instance.createTip("[ffff00]成功分享到新浪微博！", 23);
        this.sendWeiboReslut(m_type);
        Debug.LogWarning("Warning : weibo : WT_SINA is Share Succeed ! --TL");
      }
      else if (m_weiboAction == enWeiboAction.WB_ACTION_AUTHORIZE) {
        WeiboShare_mono.instance.createTip("[ffff00]新浪微博授权成功！", 23);
        this.sendWeiboReslut(1);
        Debug.LogWarning("Warning : weibo : WT_SINA is Authorize Succeed ! --TL");
      }
    }
  }

  private void onReslut10() {
    // The flag is reset before weiboAuthorize, because that method does not touch it. The stored
    // action then becomes AUTHORIZE for the next result.
    m_isCanShare = true;
    if (m_weiboType == enWeiboType.WT_TENCENT) {
      weiboAuthorize(enWeiboType.WT_TENCENT);
    }
    else if (m_weiboType == enWeiboType.WT_SINA) {
      weiboAuthorize(enWeiboType.WT_SINA);
    }
  }

  private void onResulteOther() {
    m_isCanShare = true;
    if (m_weiboType == enWeiboType.WT_TENCENT) {
      WeiboShare_mono.instance.createTip("[ff0000]腾讯微博分享失败！", 23);
      Debug.LogWarning("Warning : weibo : WT_TENCENT is Share Failed ! --TL");
    }
    else if (m_weiboType == enWeiboType.WT_SINA) {
      WeiboShare_mono.instance.createTip("[ff0000]新浪微博分享失败！", 23);
      Debug.LogWarning("Warning : weibo : WT_SINA is Share Failed ! --TL");
    }
    // Every failure reports mark 0, whichever platform was used.
    this.sendWeiboReslut(0);
  }

  /// <summary>
  /// 发送分享结果
  /// </summary>
  public void sendWeiboReslut(int mark) {
    var package = new IPCPackageWritter(100, 1500);
    package.write((byte)mark);
    GameKernalObjects.remoteConnection.sendRemotePackage(package);
    Debug.LogWarning("warning : weibo : mark =" + mark + ": sendWeiboReslut(int mark) -- TL");
  }

  /// <summary>
  /// 获得微博奖励
  /// </summary>
  public void gainWeiboReward(IPCPackageReader pkg) {
    // Clearing first drops the previous reward items and marks, because both lists below are only
    // appended to.
    m_weiboReward.clear();
    BinaryReader reader = pkg.reader;
    m_weiboReward.days = reader.ReadByte();
    int rewardMark = reader.ReadByte();
    Debug.LogWarning("warning : weibo  : gainWeiboReward():Weibo Day = " + m_weiboReward.days + " :rewardMark = " + rewardMark + " --TL");

    // The factor and reward string are present only when the mark byte is 1. The reads must keep
    // this wire order, or every later field is misread.
    if (rewardMark == 1) {
      m_weiboReward.rewardFactor = reader.ReadByte();
      int rewardStrLen = reader.ReadByte();
      string rewardStr = MemoryUtil.readString(reader, rewardStrLen);

      // Items are "ID:nums" pairs split on ASCII or full-width commas and colons; for example
      // "1:500,2:3" gives items {1,500} and {2,3}.
      string[]list = rewardStr.Split(new char[] { ',', '，' });
      foreach (string per in list) {
        string[] subList = per.Split(new char[] { ':', '：' });
        WeibRewardItem item;
        item = new WeibRewardItem();
        if (!Int32.TryParse(subList[0], out item.ID)) {
          Debug.LogError("Error : weibo : Int32.TryParse() is failed ! Error 200  --TL");
        }
        if (!Int32.TryParse(subList[1], out item.nums)) {
          Debug.LogError("Error : weibo :Int32.TryParse() is failed ! Error 201  --TL");
        }
        m_weiboReward.rewardList.Add(item);
      }

      WeiboShare_mono.instance.createRewardTips(m_weiboReward, m_type);
      Debug.LogWarning("warning: weibo: gainWeiboReward() rewardFactor = " + m_weiboReward.rewardFactor + " :Rewardstring = " + rewardStr + "-- TL");
    }

    string buffer = String.Empty;
    // Nine mark bytes follow in every packet, whatever rewardMark was, so this loop always runs.
    for (int i =0; i<9; ++i) {
      m_weiboReward.rewardMarkList.Add(reader.ReadByte());
      buffer = buffer + m_weiboReward.rewardMarkList[i].ToString() + " ,";
    }

    if (m_weiboReward.rewardMarkList.Count == 0) {
      Debug.LogError("Error : weibo : gainWeiboReward() : rewardMarkList is NULL ! --TL");
    }
    else {
      Debug.LogWarning("Warning : weibo : gainWeiboReward() : rewardMarkList = " + buffer + " --TL");
    }
  }

  /// <summary>
  /// 获得每日奖励配置
  /// </summary>
  public void gainWeiboConfig(IPCPackageReader pkg) {
    // Each inner list is emptied before the outer list is cleared.
    foreach (List<WeibRewardItem> per in m_weiboConfig) {
      per.Clear();
    }
    m_weiboConfig.Clear();

    BinaryReader reader = pkg.reader;
    // The day count from this packet overwrites the same field that gainWeiboReward fills.
    m_weiboReward.days = reader.ReadByte();
    int configLen = reader.ReadByte();
    string configStr = MemoryUtil.readString(reader, configLen);

    Debug.LogWarning("warning : weibo : days = " + m_weiboReward.days + " configs = " + configStr + " --TL");

    // Empty pieces are dropped, so "-2:300000,1:30000-1:500" gives two rows: {2,300000},{1,30000}
    // and {1,500}.
    string[] arr = configStr.Split(new char[] { '-', '-' }, StringSplitOptions.RemoveEmptyEntries);     // 例如："-2:300000,1:30000" 以-，跳过第一个空字符然后分割

    foreach (string per in arr) {
      // "2:300000"
      var configRow = new List<WeibRewardItem>();
      string[] list = per.Split(new char[] { ',', '，' });
      foreach (string s in list) {
        // "2"  "300000"
        string[] subList = s.Split(new char[] { ':', '：' });
        WeibRewardItem item;
        item = new WeibRewardItem();
        if (!Int32.TryParse(subList[0], out item.ID)) {
          Debug.LogError("Error : weibo : Int32.TryParse() is failed ! Error 202 --TL");
        }
        if (!Int32.TryParse(subList[1], out item.nums)) {
          Debug.LogError("Error : weibo : Int32.TryParse() is failed ! Error 203 --TL");
        }
        configRow.Add(item);
      }
      m_weiboConfig.Add(configRow);
    }

    if (m_weiboConfig.Count == 0) {
      Debug.LogError("Error : weibo : gainWeiboConfig() : m_weiboConfig is NULL ! --TL");
    }

    // This list is cleared here because it is only appended to, and nothing else in this method
    // resets it.
    m_weiboReward.rewardMarkList.Clear();
    string buffer = String.Empty;
    for (int i = 0; i < 9; ++i) {
      m_weiboReward.rewardMarkList.Add(reader.ReadByte());
      buffer = buffer + m_weiboReward.rewardMarkList[i].ToString() + " ,";
    }

    if (m_weiboReward.rewardMarkList.Count == 0) {
      Debug.LogError("Error : weibo : gainWeiboConfig() : rewardMarkList is NULL ! --TL");
    }
    else {
      Debug.LogWarning("Warning : weibo : gainWeiboConfig() : rewardMarkList = " + buffer + " --TL");
    }
  }

  /// <summary>
  /// Joins one label per item with ',' once the text so far is non-empty; for example {1,500},{2,3}
  /// gives "[E3ff02]500金币,[E3ff02]3奖券". An ID not in the switch adds an empty label, and ID 255
  /// ignores nums.
  /// </summary>
  public string parseWeiboConfig(List<WeibRewardItem> config) {
    string rewardStr = string.Empty;
    foreach (WeibRewardItem per in config) {
      string per_str = string.Empty;
      switch (per.ID) {
        case 1:
          per_str = string.Format("[E3ff02]{0}金币", per.nums);
          break;
        case 2:
          per_str = string.Format("[E3ff02]{0}奖券", per.nums);
          break;
        case 302:
          per_str = string.Format("[E3ff02]{0}张免费刮刮卡", per.nums);
          break;
        case 101:
          per_str = string.Format("[E3ff02]{0}个绿宝珠", per.nums);
          break;
        case 102:
          per_str = string.Format("[E3ff02]{0}个黄宝珠", per.nums);
          break;
        case 255:
          per_str = "[E3ff02]高倍房间特有";
          break;
      }
      if (!string.IsNullOrEmpty(rewardStr)) {
        rewardStr += ",";
      }
      rewardStr += per_str;
    }
    return rewardStr;
  }
}

/// <summary>
/// Filled from packets by Weibo.gainWeiboReward and gainWeiboConfig and passed whole to
/// createRewardTips. clear() resets it without replacing the lists, so references to them stay
/// valid.
/// </summary>
public class WeiboReward {

  public int  days;
  public int  rewardFactor;
  public List<WeibRewardItem>  rewardList;
  public List<int> rewardMarkList;

  public WeiboReward() {
    days = 0;
    rewardFactor = 0;
    rewardList = new List<WeibRewardItem>();
    rewardMarkList = new List<int>();
  }

  public void clear() {
    days = 0;
    rewardFactor = 0;
    rewardList.Clear();
    rewardMarkList.Clear();
  }
}
