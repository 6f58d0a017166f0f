/*
 * Drives the in-game heads-up display for the local player and the other seats at the table. Game
 * events arrive through gameInfoChanged, which updates the jackpot and coin digit strips, the
 * energy bar, the level and experience display, and the seat panels. Score changes also spawn
 * short-lived floating "+n" labels, and the gold-coin and crystal totals are written only when
 * each label finishes rising. Awake finds the existing scene objects and builds the seat panels
 * and the signal indicator, so it must run before any event arrives. TablePlayers keeps the other
 * players' seat panels packed into fixed slots.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FundationUIBehaviour : GameBehaviour, IGameInfoSubscriber
{
    private UIFilledSprite m_gameHeatBar;
    private UILabel m_lbLocalLevel;
    private UIFilledSprite m_localExpBar;
    private LocalPlayDetailTip m_localPlayDetailTip;
    private UILabel m_lbLocalName;
    private UILabel m_lbGoldCoin;
    private UILabel m_lbCrystal;
    private UILabel m_lbKcoin;
    private TablePlayers m_tablePlayers;
    private TablePlayerDetailTip m_tablePlayerDetailTip;
    private ScrollNumGroupBehaviour m_handselScrollNum;
    private ScrollNumGroupBehaviour m_localBulletScrollNum;
    /// <summary>
    /// Last jackpot value received; kept so the digit strip can be redrawn from it.
    /// </summary>
    private ulong m_handselValue;
    private ulong m_gameCoin;
    private List<UISprite> m_gameCoinList;
    private List<UISprite> m_handselList;
    /// <summary>
    /// Digit counts last used to decide which digit sprites are dimmed; m_oldGoldCoinLen is the one
    /// SetHandselShow uses.
    /// </summary>
    private int m_oldGameCoinLen;
    private int m_oldGoldCoinLen;
    private UIPanel m_networkSignalPanel;

    /// <summary>
    /// One floating change label: its GameObject, the signed change it shows, the total to write
    /// once it finishes, and which total label it belongs to.
    /// </summary>
    class AddInfo
    {
        public GameObject labelObj;
        public int addNums;
        public int curNums;
        public int mark;//1:GoldGoins 2:Crystal

        public AddInfo()
        {
            labelObj = null;
            addNums = 0;
            curNums = 0;
            mark = 0;
        }
    }
    /// <summary>
    /// Baselines for computing score deltas; PlayerCome sets them and each PlayerScoreChanged
    /// replaces them.
    /// </summary>
    private int m_oldGoldCoin;
    private int m_oldCrystal;
    private List<AddInfo> m_addInfoList;//存储正在上升的增加物
    private GlobalDef.tagUserScore m_userScore;
    private bool m_playGuideShown = false;

    /// <summary>
    /// Handles each game event kind; events for the local chair update this player's own widgets,
    /// and events for other chairs go to their seat panels. The type of param depends on typCode,
    /// and unboxing needs that exact type.
    /// </summary>
    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
    {
       
        switch (typCode)
        {
            case GameInfoChangeTypeCode.HandselChanged:

                // param must be a boxed ulong here; a boxed int would throw on unboxing.
                m_handselValue = (ulong)param;
                SetHandselShow(m_handselValue);
                break;
            case GameInfoChangeTypeCode.PlayerBulletLeftChange:

                if (chairID == m_gameStatistic.mechairID)
                {
                    // Here param is a boxed int, so it is unboxed as int before being widened.
                    m_gameCoin = (ulong)((int)param);
					// Each update starts its own coroutine holding the value of that moment, so
					// the strip changes 1.5 seconds later.
					StartCoroutine(delayedSetGameCoinShow(m_gameCoin));
                }
                else
                {
                    // Other seats show bullets on their panel; a null panel or one that is not
                    // valid means no player is seated there, and the update is dropped.
                    TablePlayerPanel panel = m_tablePlayers.getPlayerPanel(chairID);
                    if (panel != null && panel.valid)
                    {
                        panel.bulletLeft = (int)param;
                    }
                }
                break;
            case GameInfoChangeTypeCode.PlayerCome:
                {
                    // param carries the arriving player's full user data.
                    GlobalDef.tagUserData userData = (GlobalDef.tagUserData)param;
                    if (chairID == m_gameStatistic.mechairID)
                    {
                        // Seeding the baselines here means the first score change shows only the
                        // real difference, not the whole balance.
                        m_oldGoldCoin = userData.lGoldCoin;
                        m_oldCrystal = userData.lCrystal;
                        _setGoldCoins(userData.lGoldCoin);
                        _setCrystal(userData.lCrystal);
                        m_lbLocalName.text = userData.szNickName;
                        TipsConfig.instance.ReadCfg(userData);
                        if (TipsConfig.instance.mIsShow)
                        {
                            GameKernalObjects.s_guiImplMgr.CreatePullparDropShowWindow();
                        }
                        IPCPackageWritter writter = new IPCPackageWritter(99, 1);
                        GameKernalObjects.remoteConnection.sendRemotePackage(writter);
                    }
                    else
                    {
                        // Another player takes the first free seat panel.
                        m_tablePlayers.showPlayer(userData);
                    }
                }
                break;
            case GameInfoChangeTypeCode.PlayerLeave:
                // The local player's own leave is ignored; only other seats are cleared.
                if (chairID != m_gameStatistic.mechairID)
                {
                    GlobalDef.tagUserData userData = (GlobalDef.tagUserData)param;
                    m_tablePlayers.hidePlayer(userData);
                }
                break;
            case GameInfoChangeTypeCode.PlayerScoreChanged:
                {
                    if (chairID == m_gameStatistic.mechairID)
                    {
                        // Only the local player's score drives the totals and the floating labels.
                        m_userScore = (GlobalDef.tagUserScore)param;

						// In these two modes the totals are written at once with no animation, and
						// the baselines move with them.
						if (LoadHandselGame.s_IsEnable || ForestPartyManager.instance.IsShow)
						{
							_setGoldCoins(m_userScore.lGoldCoin);
							_setCrystal(m_userScore.lCrystal);
							m_oldGoldCoin = m_userScore.lGoldCoin;
							m_oldCrystal = m_userScore.lCrystal;
							// This return leaves gameInfoChanged entirely, which is fine because
							// nothing follows the switch.
							return;
						}

                        AddInfo goldCoinInfo =  new AddInfo();
                        // Example: baseline 100 and new balance 150 give addNums 50; the baseline
                        // becomes 150 at once, so a quick second change is measured from 150.
                        goldCoinInfo.addNums = m_userScore.lGoldCoin - m_oldGoldCoin;
                        m_oldGoldCoin = m_userScore.lGoldCoin;
                        goldCoinInfo.curNums = m_userScore.lGoldCoin;
                        goldCoinInfo.mark = 1;
                        // With no change no label is made, and the total label already holds the
                        // value.
                        if (goldCoinInfo.addNums != 0)
                        {
                            createAddGoldCoinLabel(goldCoinInfo);
                        }

                        AddInfo CrystalInfo = new AddInfo();
                        CrystalInfo.addNums = m_userScore.lCrystal - m_oldCrystal;
                        m_oldCrystal = m_userScore.lCrystal;
                        CrystalInfo.curNums = m_userScore.lCrystal;
                        CrystalInfo.mark = 2;
                        if (CrystalInfo.addNums != 0)
                        {
                            createAddCrystalLabel(CrystalInfo);
                        }

                    }
                }
                break;
            case GameInfoChangeTypeCode.GameExpChanged:
                if (chairID == m_gameStatistic.mechairID)
                {
					bool hasError;
					PlayerInfo InfoPlayer = m_gameStatistic.getLocalPlayer ();
                    // The bar shows progress within the current level, and the text shows the
                    // level reached by this experience total.
                    m_localExpBar.fillAmount = LevelConstraint.instance.getPercentOfThisLevel((int)param, out hasError);
                    m_lbLocalLevel.text = LevelConstraint.instance.getLevelByExp((int)param).ToString();

					int temp = LevelConstraint.instance.getLevelByExp((int)param);
					// The forest party invitation needs level 4 or more, the pending invite flag,
					// a cell score of at least SixRMB, the feature enabled and an account that is
					// not a verify account.
					if(temp >= 4 && TipsConfig.instance.mInviteFpGame && m_gameStatistic.cellScore >= (int)CellScore_E.SixRMB && ForestPartyManager.instance.m_data.isEnable&&!InfoPlayer.isVerifyAccount)
					{
						MiscGUITips.instance.ShowFpInviteLetter();
						// Clearing the flag keeps the letter from reappearing on later experience
						// changes.
						TipsConfig.instance.mInviteFpGame = false;
						GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.createForestPartyEnterBtn();
					}
                    // A player without any experience has never played: the play guide leads the first game, once.
                    if ((int)param == 0 && !m_playGuideShown)
                    {
                        m_playGuideShown = true;
                        Com.FIRST_GAME = true;
                        GameKernalObjects.s_guiImplMgr.CreatePlayGuide();
                    }
                }
                break;
            case GameInfoChangeTypeCode.GameHeatChanged:
                if (chairID == m_gameStatistic.mechairID)
                {
                    // Negative energy is clamped so the bar never fills backwards.
                    if ((int)param < 0)
                    {
                        param = 0;
                    }
                    // Energy runs on a 0 to 1000 scale: 250 gives a fill of 0.25.
                    m_gameHeatBar.fillAmount = ((int)param) / 1000.0f;
                }
                break;
            case GameInfoChangeTypeCode.LastSyncBullet:
                // Only other seats sync bullets here; the local player's own event is ignored.
                if (chairID != m_gameStatistic.mechairID)
                {
                    TablePlayerPanel panel = m_tablePlayers.getPlayerPanel(chairID);
                    if (panel != null && panel.valid)
                    {
                        panel.bulletSync = (int)param;
                    }
                }
                break;
        }
    }

    public TablePlayerPanel GetPlayPanelByChairID(int chairID)
    {
        return m_tablePlayers.getPlayerPanel(chairID);
    }

    /// <summary>
    /// Shows signal strength by narrowing the clip width over the signal sprite: 50 for good, then
    /// 38, 24, 14, and 1 for lag. An unlisted state leaves the clip unchanged, and nothing happens
    /// before the panel exists.
    /// </summary>
    public void SetNetworkSignal(GameLogicUtil.NetworkState_E networkState)
    {
        if (m_networkSignalPanel != null)
        {
            switch (networkState)
            {
                case GameLogicUtil.NetworkState_E.Network_Good:
                    // NGUI clipRange holds centre x, centre y, width and height; only the width
                    // changes between states.
                    m_networkSignalPanel.clipRange = new UnityEngine.Vector4(-11.5f, 0, 50, 15);
                    break;
                case GameLogicUtil.NetworkState_E.Network_Normal:
                    m_networkSignalPanel.clipRange = new UnityEngine.Vector4(-11.5f, 0, 38, 15);
                    break;
                case GameLogicUtil.NetworkState_E.Network_Poor:
                    m_networkSignalPanel.clipRange = new UnityEngine.Vector4(-11.5f, 0, 24, 15);
                    break;
                case GameLogicUtil.NetworkState_E.Network_VeryPoor:
                    m_networkSignalPanel.clipRange = new UnityEngine.Vector4(-11.5f, 0, 14, 15);
                    break;
                case GameLogicUtil.NetworkState_E.Network_Lag:
                    m_networkSignalPanel.clipRange = new UnityEngine.Vector4(-11.5f, 0, 1, 15);
                    break;
            }
        }
    }

    /// <summary>
    /// Builds and binds the whole display; base.Awake runs first, before the inherited members used
    /// below.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Both digit lists must exist before createGameCoin and createHandselPanel fill them.
        m_gameCoinList = new List<UISprite>();
        m_handselList = new List<UISprite>();
		// Subscribing here means later game events reach gameInfoChanged.
		m_gameStatistic.addGameInfoSubscriber(this);

        UIAtlas atlas;

        UIAnchor anchor = gameObject.AddComponent<UIAnchor>();
        anchor.side = UIAnchor.Side.TopLeft;
        atlas = m_atlasManager.getAtlas(200);

		// createSpecialEnergy sets m_gameHeatBar, which GameHeatChanged fills.
		createSpecialEnergy();
        createGameCoin();
        createHandselPanel(atlas);
        createLocalPlayerInfo();
        createLocalPlayerHeaderZone(atlas);
        createTablePlayerPanels();
        createNetworkSignal();

        // Baselines start at zero until PlayerCome supplies the real balances.
        m_oldGoldCoin = 0;
        m_oldCrystal = 0;
        m_addInfoList = new List<AddInfo>();

    }

    /// <summary>
    /// Builds a heat bar background and a horizontal fill sprite under this object, starting empty,
    /// and stores the fill in m_gameHeatBar.
    /// </summary>
    private void createGameHeatWidgets(UIAtlas atlas){

        NGUIComponentFactory.createSprite<UISprite>(gameObject,
            "gameHeatbackground",
            atlas,
            "gameHeatBackground",
            new Vector3(187.0f, 43.0f, 1.0f),
            Vector3.zero,
            UIWidget.Pivot.TopLeft);

            m_gameHeatBar = NGUIComponentFactory.createSprite<UIFilledSprite>(gameObject,
            "gameHeatBar",
            atlas,
            "gameHeatBar",
            new Vector3(153.0f, 14.0f, 1.0f),
            Vector3.zero,
            UIWidget.Pivot.TopLeft).GetComponent<UIFilledSprite>();
        m_gameHeatBar.fillDirection = UIFilledSprite.FillDirection.Horizontal;
        m_gameHeatBar.fillAmount = 0.0f;
    }

    /// <summary>
    /// Binds the jackpot strip already in the scene: it adds a hover tip to the total sprite and
    /// collects the ten digit sprites.
    /// </summary>
    private void createHandselPanel(UIAtlas atlas)
    {
        GameObject handsle = GameObject.Find("handsel");

        GameObject obj = handsle.transform.FindChild("Sprite (total winnings)").gameObject;
        obj.AddComponent<BoxCollider>().isTrigger = true;
        ButtonBaseBehaviour_mono  eventButton = obj.AddComponent<ButtonBaseBehaviour_mono>();
        // Hover shows the jackpot total tip anchored to the strip; hover out hides it.
        eventButton.hoverOver = delegate(GameObject target)
        {
            GameTips.instance.Show(GameTips.GameTips_E.JackpotTotal,handsle,new Vector3(291.1282f,228.8515f,3.0f));
        };
        eventButton.hoverOut = delegate(GameObject target)
        {
            GameTips.instance.Hide(GameTips.GameTips_E.JackpotTotal);
        };

		Com.Assert (handsle != null,"handsle == null" );


		// The sprites are stored in name order, so index 0 ("handsel (0)") is the ones digit that
		// SetHandselShow writes last.
		for (int i = 0; i < 10; i++) {
			GameObject digit = handsle.transform.FindChild("handsel (" + i.ToString() + ")").gameObject;
			if(digit != null)
			{
				UISprite sprite = digit.GetComponent<UISprite>();
				Com.Assert(sprite != null,"sprite == null");
				m_handselList.Add(sprite);
			}
		}
    }


    /// <summary>
    /// Same binding as the jackpot strip, for the game coin total: a hover tip and ten digit
    /// sprites with index 0 as the ones digit.
    /// </summary>
    private void createGameCoin()
    {
        GameObject gc = GameObject.Find("gameCoin");

        GameObject obj = gc.transform.FindChild("Sprite (generation_goldcoins)").gameObject;
        obj.AddComponent<BoxCollider>().isTrigger = true;
        ButtonBaseBehaviour_mono eventButton = obj.AddComponent<ButtonBaseBehaviour_mono>();
        eventButton.hoverOver = delegate(GameObject target)
        {
            GameTips.instance.Show(GameTips.GameTips_E.GameCoinTotal, gc,new Vector3(-281.7042f,225.5435f,3.0f));
        };
        eventButton.hoverOut = delegate(GameObject target)
        {
            GameTips.instance.Hide(GameTips.GameTips_E.GameCoinTotal);
        };

		Com.Assert (gc != null,"gc == null" );
		for (int i = 0; i < 10; i++) {
			GameObject digit = gc.transform.FindChild("gameCoin (" + i.ToString() + ")").gameObject;
			if(digit != null)
			{
				UISprite sprite = digit.GetComponent<UISprite>();
				Com.Assert(sprite != null,"sprite == null");
				m_gameCoinList.Add(sprite);
			}
		}

    }

	/// <summary>
	/// Binds the special energy fill sprite as the energy bar and adds a hover tip to the energy
	/// icon.
	/// </summary>
	private void createSpecialEnergy()
	{
		GameObject sPanel = GameObject.Find ("specialEnergyPanel");
		GameObject obj = sPanel.transform.FindChild ("FilledSprite (energy)").gameObject;
		Com.Assert (obj != null,"special energy == null" );
		// GameHeatChanged drives this sprite through m_gameHeatBar.
		m_gameHeatBar = obj.GetComponent<UIFilledSprite> ();
		//tips
		GameObject energySprite = sPanel.transform.FindChild ("Sprite (special energy)").gameObject;
		energySprite.AddComponent<BoxCollider> ().isTrigger = true;
		ButtonBaseBehaviour_mono eventButton = energySprite.AddComponent<ButtonBaseBehaviour_mono>();
		eventButton.hoverOver = delegate(GameObject target)
		{
			GameTips.instance.Show(GameTips.GameTips_E.SpecialEnergy, sPanel,new Vector3(-335.4398f,46.31593f,-0.5f));
		};
		eventButton.hoverOut = delegate(GameObject target)
		{
			GameTips.instance.Hide(GameTips.GameTips_E.SpecialEnergy);
		};

	}

    /// <summary>
    /// Redraws the ten-digit jackpot strip and may show a one-time jackpot tip.
    /// </summary>
    public void SetHandselShow(ulong handsel)
    {
        // The tip fires once, when its flag is set and more than 60 seconds have passed since the
        // game started; the flag is cleared right after.
        if (TipsConfig.instance.mFtRoomJackpot && Time.time > 60f)
        {
            TipsConfig.instance.mFtRoomJackpot = false;
            GameTips.instance.Show(GameTips.GameTips_E.FtRoomJackpot, NGUIPanelObjects.s_centerPanel, new Vector3(445.067f, 174.0957f, 3.0f), 7f);
        }

        // The value is left-padded with zeros to ten characters, e.g. 12345 becomes "0000012345".
        string valuestr = handsel.ToString();
        int maxLen = 10;
        int padLen = maxLen - valuestr.Length;
        for (int i = 0; i < padLen; i++)
        {
            valuestr = valuestr.Insert(0, "0");
        }
		
        // The digit count is cached so sprite alphas are reset only when the number of significant
        // digits changes.
        int valuestrCount = MathUtils.GetNumDigits((int)handsel);

        //修改变灰变白sprite
		if(valuestrCount != m_oldGoldCoinLen)
		{
			m_oldGoldCoinLen = valuestrCount;
			
			// All digits are made fully opaque first, then every position at or above the digit
			// count is dimmed to 0.1, so leading zeros look faded; for 12345, indices 5 to 9 are
			// dimmed.
			for (int i = 0; i <m_handselList.Count; ++i) {
				changeSpriteAlpha(m_handselList[i],1f);
			}
			
			for (int i = m_handselList.Count - 1; i >=m_oldGoldCoinLen; --i) {
				changeSpriteAlpha(m_handselList[i],0.1f);
			}
		}
		
	
        // String position i goes to sprite maxLen-i-1: for "0000012345", '5' goes to
        // m_handselList[0] and the first '0' goes to m_handselList[9].
        for (int i = 0; i < maxLen; i++)
        {
                setNumSprite(m_handselList[maxLen - i - 1], Int32.Parse(valuestr[i].ToString()));
        }
    }

    /// <summary>
    /// Same ten-digit, zero-padded, dim-leading-zeros display as SetHandselShow, for the local game
    /// coin strip, with its own digit count cache.
    /// </summary>
    public void SetGameCoinShow(ulong coin)
    {
        string valuestr = coin.ToString();
        int maxLen = 10;
        int padLen = maxLen - valuestr.Length;
        for (int i = 0; i < padLen; i++)
        {
            valuestr = valuestr.Insert(0, "0");
        }
        int valuestrCount = MathUtils.GetNumDigits((int)coin);

        //修改变灰变白sprite
        if (valuestrCount != m_oldGameCoinLen)
        {
            m_oldGameCoinLen = valuestrCount;

            for (int i = 0; i < m_gameCoinList.Count; ++i)
            {
                changeSpriteAlpha(m_gameCoinList[i], 1f);
            }

            for (int i = m_gameCoinList.Count - 1; i >= m_oldGameCoinLen; --i)
            {
                changeSpriteAlpha(m_gameCoinList[i], 0.1f);
            }
        }


        for (int i = 0; i < maxLen; i++)
        {
            setNumSprite(m_gameCoinList[maxLen - i - 1], Int32.Parse(valuestr[i].ToString()));
        }
    }

    /// <summary>
    /// Waits 1.5 seconds of game time, then shows the value captured when the coroutine started.
    /// </summary>
    private IEnumerator delayedSetGameCoinShow(ulong coin)
    {
        yield return new WaitForSeconds(1.5f);
        SetGameCoinShow(coin);
    }

    /// <summary>
    /// Turns a digit sprite into the digit num by editing the character after '(' in its sprite
    /// name and looking that name up in the same atlas. num must be 0 to 9, since only its first
    /// character is used.
    /// </summary>
    private void setNumSprite(UISprite sprite, int num)
    {
        if (sprite == null)
        {
            Debug.LogError("error");
            return;
        }
        //"handsel (0)";
        int index = sprite.spriteName.IndexOf('(');
        // Example: "handsel (3)" with num 7 swaps every '3' in the name for '7', giving "handsel
        // (7)".
        string spriteName = sprite.spriteName.Replace(sprite.spriteName[index + 1], num.ToString()[0]);
        sprite.sprite = sprite.atlas.GetSprite(spriteName);


    }

    private void changeSpriteAlpha(UISprite sprite,float alpha)
    {
        if (sprite != null)
        {
            sprite.alpha = alpha;
        }
    }

	/// <summary>
	/// Binds the scene labels and bars for the local player's gold, level, experience, name and
	/// crystals, and sets the shared font on each label.
	/// </summary>
	private void createLocalPlayerInfo()
	{
		GameObject go = UnityEngine.GameObject.Find ("goldCoinTotal");
		Com.Assert (go != null,"goldCoinTotal == null" );
		m_lbGoldCoin = go.GetComponent<UILabel> ();
		m_lbGoldCoin.font = GlobalFont.font;
		
		go = UnityEngine.GameObject.Find ("playerLevel");
		m_lbLocalLevel = go.GetComponent<UILabel> ();
		m_lbLocalLevel.font = GlobalFont.font;
		
		go = UnityEngine.GameObject.Find ("playerExp");
		m_localExpBar = go.GetComponent<UIFilledSprite> ();

		go = UnityEngine.GameObject.Find ("playerName");
		m_lbLocalName = go.GetComponent<UILabel> ();
		m_lbLocalName.font = GlobalFont.font;

		// Crystals are shown on the "playerLottery" label.
		go = UnityEngine.GameObject.Find ("playerLottery");
		m_lbCrystal = go.GetComponent<UILabel> ();
		m_lbCrystal.font = GlobalFont.font;
	}

    /// <summary>
    /// Builds a bottom bar sprite and crystal and K-coin labels under this object; the bar's y of
    /// -Screen.height puts it at the bottom edge under the top-left anchor.
    /// </summary>
    private void createBottomBar(UIAtlas atlas)
    {
        NGUIComponentFactory.createSprite<UISprite>(gameObject,
                                                    "bottomBar",
                                                    atlas,
                                                    "bottomBar",
                                                    new Vector3(1024.0f, 58, 1.0f),
                                                    new Vector3(0, -Screen.height, 0.0f),
                                                    UIWidget.Pivot.BottomLeft);

        m_lbCrystal = NGUIComponentFactory.createLabel(gameObject,
            "lbCrystal",
            GlobalFont.font,
            new Vector3(118, -680, -1.0f),
            0,
            UIWidget.Pivot.TopLeft,
            12,
            4291870083u).GetComponent<UILabel>();

        m_lbKcoin = NGUIComponentFactory.createLabel(gameObject,
                                                 "lbKcoin",
                                                 GlobalFont.font,
                                                 new Vector3(230, -680, -1.0f),
                                                 0,
                                                 UIWidget.Pivot.TopLeft,
                                                 12,
                                                 4291870083u).GetComponent<UILabel>();
    }

    /// <summary>
    /// Starts a floating change label above the gold total. It stays hidden for 1 second, fades in
    /// over 0.2 s, rises 30 units over 1 s, then writes curNums to the total, fades out and is
    /// destroyed.
    /// </summary>
    private void createAddGoldCoinLabel(AddInfo GoldCoins)
    {

        // Starts at the total label's local position, one unit lower on z.
        Vector3 startPos = new Vector3(((Component)m_lbGoldCoin).gameObject.transform.localPosition.x, ((Component)m_lbGoldCoin).gameObject.transform.localPosition.y, ((Component)m_lbGoldCoin).gameObject.transform.localPosition.z - 1.0f);

        // Made under the total label's parent so both share the same local coordinates.
        GameObject go = NGUIComponentFactory.createLabel(((Component)(((Component)m_lbGoldCoin).gameObject.transform.parent)).gameObject,
                                                        "AddGoldCoin",
                                                        GlobalFont.font,
                                                        startPos,
                                                        0,
                                                        UIWidget.Pivot.Center,
                                                        20,
                                                        4291870083u);

        GoldCoins.labelObj = go;

        // Listed so onPosFinshed can find this entry from the finished tween's GameObject.
        m_addInfoList.Add(GoldCoins);


        UILabel label = go.GetComponent<UILabel>();

        // Only positive changes get a "+" added; negative numbers already carry their "-".
        if (GoldCoins.addNums > 0)
        {
            label.text = "[ECDF90]"+"+"+ GoldCoins.addNums.ToString();
        }else
        label.text = "[ECDF90]" + GoldCoins.addNums.ToString();

        // Fading from 0 to 0 over 1 s works as a hidden delay before onAlphaFinshed1 starts the
        // visible part.
        TweenAlpha ta = go.AddComponent<TweenAlpha>();
        ta.from = 0.0f;
        ta.to = 0.0f ;
        ta.duration = 1.0f;
        ta.onFinishedAndDisabled = onAlphaFinshed1;
        ta.Play(true);

        // The rise is set up but disabled, so it waits until onAlphaFinshed1 plays it.
        TweenPosition tp = go.AddComponent<TweenPosition>();
        tp.from = startPos;
        tp.to = new Vector3(startPos.x, startPos.y + 30.0f, startPos.z - 1.0f);
        tp.duration = 1.0f;
        tp.onFinishedAndDisabled = onPosFinshed;
        tp.enabled = false;
    }

    /// <summary>
    /// Crystal counterpart of createAddGoldCoinLabel, with the same timing, placed over the crystal
    /// label.
    /// </summary>
    private void createAddCrystalLabel(AddInfo Crystals)
    {
        Vector3 startPos = new Vector3(((Component)m_lbCrystal).gameObject.transform.localPosition.x, ((Component)m_lbCrystal).gameObject.transform.localPosition.y, ((Component)m_lbCrystal).gameObject.transform.localPosition.z - 1.0f);

        GameObject go = NGUIComponentFactory.createLabel(((Component)(((Component)m_lbCrystal).gameObject.transform.parent)).gameObject,
                                                         "AddCrystal",
                                                         GlobalFont.font,
                                                         startPos,
                                                         0,
                                                         UIWidget.Pivot.Center,
                                                         20,
                                                        4291870083u);

        Crystals.labelObj = go;

        m_addInfoList.Add(Crystals);

        UILabel label = go.GetComponent<UILabel>();

        if (Crystals.addNums > 0)
        {
            label.text = "[ECDF90]" +  "+" +Crystals.addNums.ToString();
        }else
        label.text = "[ECDF90]" + Crystals.addNums.ToString();

        TweenAlpha ta = go.AddComponent<TweenAlpha>();
        ta.from = 0.0f;
        ta.to = 0.0f;
        ta.duration = 1.0f;
        ta.onFinishedAndDisabled = onAlphaFinshed1;
        ta.Play(true);

        TweenPosition tp = go.AddComponent<TweenPosition>();
        tp.from = startPos;
        tp.to = new Vector3(startPos.x, startPos.y + 30.0f, startPos.z - 1.0f);
        tp.duration = 1.0f;
        tp.onFinishedAndDisabled = onPosFinshed;
        tp.enabled = false;
    }

    /// <summary>
    /// Ends the hidden delay: it reuses the same TweenAlpha for a 0.2 s fade-in and starts the
    /// rise.
    /// </summary>
    private void onAlphaFinshed1(UITweener tween)
    {
        GameObject label = tween.gameObject;
        TweenAlpha ta = label.GetComponent<TweenAlpha>();
        ta.from = 0.0f;//从0到1 淡入
        ta.to = 1.0f;
        ta.duration = 0.2f;
        ta.Reset();
        // The callback is cleared so the end of the fade-in does not run this method again.
        ta.onFinishedAndDisabled = null;
        ta.Play(true);

        TweenPosition tp = label.GetComponent<TweenPosition>();
        // When the rise finishes, onPosFinshed takes over.
        tp.Play(true);
    }

    /// <summary>
    /// Runs when a label's rise ends: it writes that entry's stored total to the gold or crystal
    /// label, drops the entry, and fades the label out before destroying it.
    /// </summary>
    void onPosFinshed(UITweener tween)
    {
        for(int i=0;i<m_addInfoList.Count;i++)
        {
            // Labels are matched by GameObject, so several labels rising at once each update their
            // own total.
            if (tween.gameObject == m_addInfoList[i].labelObj)
            {
                if (m_addInfoList[i].mark == 1)
                {
                    _setGoldCoins(m_addInfoList[i].curNums);
                }
                    
                else if(m_addInfoList[i].mark ==2)
                {
                    _setCrystal(m_addInfoList[i].curNums);
                }
                    

                // Once its total is written the entry is no longer needed.
                m_addInfoList.Remove(m_addInfoList[i]);
            }
        }

        
        if (null == tween.gameObject)
        {
            UnityEngine.Debug.LogError("Error : tween.gameObject = null ! --TL");
        }
        GameObject label = tween.gameObject;
        TweenAlpha tweenAlpha = label.GetComponent<TweenAlpha>();
        if (null == tweenAlpha)
        {
            UnityEngine.Debug.LogError("Error : tweenAlpha = NULL ! Error 209 --TL");
        }
        // Fade out from full to 0.1 over 0.2 s; onAlphaFinshed then destroys the label.
        tweenAlpha.from = 1.0f;//淡出
        tweenAlpha.to = 0.1f;
        tweenAlpha.duration = 0.2f;
        tweenAlpha.Reset();
        tweenAlpha.Play(true); 
        tweenAlpha.onFinishedAndDisabled = (onAlphaFinshed);
    }



    /// <summary>
    /// Waits 1 second, then fades the tween's label from 1 to 0.1 over 0.5 s and destroys it
    /// through onAlphaFinshed.
    /// </summary>
    private IEnumerator waitDestroy(UITweener tween)
    {
        yield return new WaitForSeconds(1.0f);
        if (null == tween.gameObject)
        {
            UnityEngine.Debug.LogError("Error : tween.gameObject = null : Error 210! --TL");
        }
        GameObject label = tween.gameObject;
        TweenAlpha tweenAlpha = label.GetComponent<TweenAlpha>();
        if (null == tweenAlpha)
        {
            UnityEngine.Debug.LogError("Error : tweenAlpha = NULL ! Error209 --TL");
        }
        tweenAlpha.from = 1.0f;
        tweenAlpha.to = 0.1f;
        tweenAlpha.duration = 0.5f;
        tweenAlpha.Reset();
        tweenAlpha.Play(true);
        tweenAlpha.onFinishedAndDisabled = (onAlphaFinshed);
    }
    /// <summary>
    /// Last step of a floating label: the GameObject and its tweens are destroyed.
    /// </summary>
    private void onAlphaFinshed(UITweener tween)
    {
        if (null == tween.gameObject)
        {
            UnityEngine.Debug.LogError("Error : tween.gameObject = null  : Error 211! --TL");
        }
        Destroy(tween.gameObject);
    }



    /// <summary>
    /// Makes the local header hoverable with a collider and attaches the two hover handlers below.
    /// </summary>
    private void createLocalPlayerHeaderZone(UIAtlas atlas)
    {
        GameObject go = GameObject.Find("localHeader");
        go.AddComponent<BoxCollider>();
        ButtonBaseBehaviour_mono eventButton = go.AddComponent<ButtonBaseBehaviour_mono>();
        eventButton.hoverOver = onLocalHeaderMouseOver;
        go.GetComponent<ButtonBaseBehaviour_mono>().hoverOut = onLocalHeaderMouseOut;
    }

    /// <summary>
    /// Creates the shared detail tip and three seat panels, then wraps the panels in TablePlayers,
    /// whose constructor records their start positions as fixed slots.
    /// </summary>
    private void createTablePlayerPanels()
    {
        m_tablePlayerDetailTip = NGUIComponentFactory.createPanel(gameObject,
                                                                  "tablePlayerDetailTip",
                                                                  Vector3.zero,
                                                                  false).AddComponent<TablePlayerDetailTip>();
        TablePlayerPanel[] panelArray = new TablePlayerPanel[3];
        for (int i = 0; i < 3; ++i)
        {
            // Panels are stacked 50 units apart: y is -218.54, -268.54 and -318.54 for i = 0, 1
            // and 2.
            TablePlayerPanel panel = NGUIComponentFactory.createPanel(gameObject,
                                                         "tablePlayerPanelWrapper_" + i,
                                                         new Vector3(885.2631f, -(218.5441f + i * 50), 0f),
                                                         false).AddComponent<TablePlayerPanel>();
            panel.headerSprite.AddComponent<BoxCollider>();
            ButtonBaseBehaviour_mono headerEventButton = panel.headerSprite.AddComponent<ButtonBaseBehaviour_mono>();


            // panel is declared inside the loop body, so each delegate keeps its own panel.
            headerEventButton.hoverOver = delegate(GameObject headerSprite)
            {
                // When the pointer is already on the tip's collider, the hover is ignored, so the
                // tip does not reset itself.
                if (UICamera.hoveredObject == m_tablePlayerDetailTip.colliderObject)
                {
                    return;
                }

                // The index is looked up at hover time because hidePlayerEnd reorders the panels.
                m_tablePlayerDetailTip.setPlayerData(headerSprite, panel.userData, m_tablePlayers.indexOf(panel));
            };
            headerEventButton.hoverOut = delegate(GameObject headerSprite)
            {
            };
            panelArray[i] = panel;
        }
        // The hover delegates read m_tablePlayers only when a hover happens, so setting it after
        // the loop works.
        m_tablePlayers = new TablePlayers(panelArray);
    }

    /// <summary>
    /// Puts a hard-clipped panel under the local player info with the signal sprite inside; the
    /// clip starts at the full width, the same as SetNetworkSignal uses for a good network.
    /// </summary>
    private void createNetworkSignal()
    {
        GameObject go = GameObject.Find("localPlayerInfo");
        m_networkSignalPanel = NGUIComponentFactory.createPanel(go,
                                                                "networkSignalPanel",
                                                                new Vector3(-442.2599f, 62.58884f, 3.0f),
                                                                false).GetComponent<UIPanel>();
        m_networkSignalPanel.clipping = UIDrawCall.Clipping.HardClip;
        m_networkSignalPanel.clipRange = new Vector4(-11.5f, 0, 50, 15);
        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
        NGUIComponentFactory.createSprite<UISprite>(m_networkSignalPanel.gameObject,
                                                    "networkSignal",
                                                    atlas,
                                                    "networkSignal",
                                                    Vector3.zero,
                                                    UIWidget.Pivot.Center);
    }

    private void onLocalHeaderMouseOver(GameObject target)
    {


    }

    private void onLocalHeaderMouseOut(GameObject target)
    {

    }



    private void _setGoldCoins(int value)
    {
        m_lbGoldCoin.text = string.Format("{0}", value);
    }

    private void _setCrystal(int value)
    {
        m_lbCrystal.text = string.Format("{0}", value);
    }

    /// <summary>
    /// Formats a resource string and the value to two decimals, e.g. 3.5 shows as
    /// "&lt;text&gt;:3.50".
    /// </summary>
    private void _setKCoin(double value)
    {
        m_lbKcoin.text = string.Format("{0}:{1:0.00}", getResString(3), value);
    }

}

/// <summary>
/// Holds the other players' seat panels in slot order, with each slot's original position.
/// </summary>
public class TablePlayers
{
    private TablePlayerPanel[] m_playerPanels;
    /// <summary>
    /// Slot positions taken once in the constructor; panels trade slots, but these positions stay
    /// fixed.
    /// </summary>
    private Vector3[] m_fixedPos;
    public TablePlayers(TablePlayerPanel[] argvPlayerPanels)
    {
        m_playerPanels = argvPlayerPanels;
        m_fixedPos = new Vector3[argvPlayerPanels.Length];
        int index = 0;
        foreach (TablePlayerPanel panel in m_playerPanels)
        {
            // Each panel gets a reference to this collection.
            panel.tablePlayers = this;
            m_fixedPos[index++] = panel.transform.localPosition;
        }
    }

    /// <summary>
    /// Finds the panel showing the player at a chair; returns null if that chair has no valid
    /// player info or no panel matches the player.
    /// </summary>
    public TablePlayerPanel getPlayerPanel(int chairid)
    {
        PlayerInfo playerInfo = GameStatics.instance.getPlayerInfo(chairid);
        if (playerInfo != null && playerInfo.valid)
        {
            GlobalDef.tagUserData userData = playerInfo.userData;
            foreach (TablePlayerPanel panel in m_playerPanels)
            {
                if (panel.isUser(userData))
                {
                    return panel;
                }
            }
        }
        return null;
    }

    public int indexOf(TablePlayerPanel panel)
    {
        return Array.IndexOf(m_playerPanels, panel);
    }

    /// <summary>
    /// The player goes into the first panel that is not valid; if all three are in use, the player
    /// is not shown.
    /// </summary>
    public void showPlayer(GlobalDef.tagUserData userData)
    {
        foreach (TablePlayerPanel panel in m_playerPanels)
        {
            if (!panel.valid)
            {
                panel.showUser(userData);
                break;
            }
        }
    }

    /// <summary>
    /// Every valid panel that matches the user is hidden.
    /// </summary>
    public void hidePlayer(GlobalDef.tagUserData userData)
    {
        foreach (TablePlayerPanel panel in m_playerPanels)
        {
            if (panel.valid && panel.isUser(userData))
            {
                panel.hide();
            }
        }

    }

    /// <summary>
    /// Compacts the seats after a panel is hidden: the last valid panel after it takes its slot,
    /// and the hidden panel goes to that panel's slot. If no valid panel follows, nothing moves.
    /// </summary>
    public void hidePlayerEnd(TablePlayerPanel panel)
    {
        
        int index = Array.IndexOf(m_playerPanels, panel);


        TablePlayerPanel validNextPanel = null;
        // The search goes from the end down, so it picks the last valid panel, not the next one.
        int validNextPlayerPanelIndex = m_playerPanels.Length - 1;
        for (; validNextPlayerPanelIndex > index; validNextPlayerPanelIndex--)
        {
            if (m_playerPanels[validNextPlayerPanelIndex].valid)
            {
                validNextPanel = m_playerPanels[validNextPlayerPanelIndex];
                break;
            }
        }
        if (validNextPanel == null)
        {
            return;
        }
        // Example: in [A, B, C], hiding B at index 1 with C valid gives [A, C, B]; B snaps to slot
        // 2's position and C moves to slot 1. With [A hidden, B, C] valid, C is picked and the
        // order becomes [C, B, A].
        m_playerPanels[index] = validNextPanel;
        m_playerPanels[validNextPlayerPanelIndex] = panel;
        panel.transform.localPosition = m_fixedPos[validNextPlayerPanelIndex];
        validNextPanel.move(m_fixedPos[index]);
        
    }
}
