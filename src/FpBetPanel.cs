using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Forest Party betting area on the bottom panel: the 12 colour and animal items (one row a colour: red, green,
/// yellow; one column an animal: lion, panda, monkey, hare), the banker win / draw / banker lose items
/// ("otherBetPanel0..2", which FpZxhPanel highlights), the chips, and a button that repeats last round's bets.
/// Each item shows its odds and the player's stake. Betting opens at the round's start (the old bets are zeroed) and
/// closes when the countdown ends. A bet goes to the host as (100, SUB_C_FP_BET) i32 item, i32 gold; the host takes
/// the gold, and its later bet and score packets are what count.
/// </summary>
public class FpBetPanel
{
	// New: no number is named in the code for the bet (1306 is the party's time sync).
	public const ushort SUB_C_FP_BET = 1307;
	private static readonly int[] CHIPS = { 10000, 100000, 500000, 1000000 };
	private const float HIGHLIGHT_TIME = 25f;

	private ForestPartyGUIMgr m_mgr;
	private ForestPartyData m_data;
	private UIAtlas m_fpAtlas;
	private GameObject m_betPanel;
	private GameObject[] m_itemPanels = new GameObject[(int)ForestPartyData.BetItem_E.Cnt];
	private UILabel[] m_lbRatios = new UILabel[(int)ForestPartyData.BetItem_E.Cnt];
	private UILabel[] m_lbBets = new UILabel[(int)ForestPartyData.BetItem_E.Cnt];
	// The buttons that betting opens and closes.
	private List<GameObject> m_betButtons = new List<GameObject>();
	private GameObject m_chipMark;
	private int m_chipIndex;

	public FpBetPanel(GameObject parentPanel, ForestPartyGUIMgr mgr)
	{
		m_mgr = mgr;
		m_data = ForestPartyManager.instance.m_data;
		m_fpAtlas = SpriteAtlasManager.instance.getAtlas(SpriteAtlasManager.FP_GAME_ATLAS);
		m_betPanel = NGUIComponentFactory.createPanel(parentPanel, "betPanel", new Vector3(0f, 0f, 2f));

		UIAtlas foundation = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.Foundation);
		for (int color = 0; color < 3; ++color)
		{
			for (int animal = 0; animal < 4; ++animal)
			{
				int item = color * 4 + animal;
				GameObject panel = createItem("betItemPanel" + item, (ForestPartyData.BetItem_E)item,
					ForestPartyMisc.GetColorBtnSpriteById(color), new Vector3(150f, 50f, 1f),
					new Vector3(-435.5f + animal * 153f, 130f - color * 53f, 0f));
				NGUIComponentFactory.createSprite<UISprite>(panel, "colorBg", m_fpAtlas, ForestPartyMisc.GetAniSmallBgSpriteById(color + 1),
					new Vector3(40f, 40f, 1f), new Vector3(-50f, 0f, -1f), UIWidget.Pivot.Center, false);
				NGUIComponentFactory.createSprite<UISprite>(panel, "animalHead", foundation, ForestPartyMisc.GetAnimalHeadSpriteName(animal + 1),
					new Vector3(36f, 37f, 1f), new Vector3(-50f, 0f, -2f), UIWidget.Pivot.Center, false);
			}
		}
		for (int i = 0; i < 3; ++i)
		{
			GameObject panel = createItem("otherBetPanel" + i, ForestPartyData.BetItem_E.BookmakerWin + i,
				ForestPartyMisc.GetZhxSpriteById(i), new Vector3(159f, 46f, 1f), new Vector3(190f, 130f - i * 53f, 0f));
			NGUIComponentFactory.createSprite<UISprite>(panel, "zhx", m_fpAtlas, ForestPartyMisc.GetBookMakerStateSpriteName(i + 1),
				new Vector3(33f, 36f, 1f), new Vector3(-55f, 0f, -1f), UIWidget.Pivot.Center, false);
		}
		createChips();

		m_data.onBetChanged += onBetChanged;
		m_data.onLossRatioArrayChanged += onLossRatioArrayChanged;
		onLossRatioArrayChanged();
		for (int i = 0; i < (int)ForestPartyData.BetItem_E.Cnt; ++i)
		{
			onBetChanged((ForestPartyData.BetItem_E)i, m_data.GetBet((ForestPartyData.BetItem_E)i));
		}
		setBetEnabled(m_data.CanBet);
	}

	// An item: its panel, a button that bets on it, and its odds and stake labels.
	private GameObject createItem(string name, ForestPartyData.BetItem_E item, string[] sprites, Vector3 size, Vector3 position)
	{
		GameObject panel = NGUIComponentFactory.createPanel(m_betPanel, name, position);
		GameObject btn = NGUIComponentFactory.createImageButton(panel, "betBtn", m_fpAtlas, sprites[0], sprites[1], sprites[2],
			size, Vector3.zero, null, null, false);
		btn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			bet(item);
		};
		m_betButtons.Add(btn);
		m_lbRatios[(int)item] = NGUIComponentFactory.createLabel(panel, "lbRatio", GlobalFont.font, new Vector3(10f, 10f, -2f), 0,
			UIWidget.Pivot.Left, 16, 0xffffff00, UILabel.Effect.Outline, 0xff484848, true).GetComponent<UILabel>();
		m_lbBets[(int)item] = NGUIComponentFactory.createLabel(panel, "lbBet", GlobalFont.font, new Vector3(10f, -10f, -2f), 0,
			UIWidget.Pivot.Left, 16, 0xffffffff, UILabel.Effect.Outline, 0xff484848, true).GetComponent<UILabel>();
		m_itemPanels[(int)item] = panel;
		return panel;
	}

	private void createChips()
	{
		GameObject chipPanel = NGUIComponentFactory.createPanel(m_betPanel, "chipPanel", new Vector3(-178f, 190f, 0f));
		for (int i = 0; i < CHIPS.Length; ++i)
		{
			int index = i;
			GameObject chip = NGUIComponentFactory.createLabelButton(chipPanel, "chip" + i, m_fpAtlas, "chip" + (i + 1),
				new Vector3(56f, 56f, 1f), new Vector3((i - 1.5f) * 62f, 0f, 0f), (CHIPS[i] / 10000) + "万", GlobalFont.font);
			chip.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
			{
				selectChip(index);
			};
		}
		m_chipMark = NGUIComponentFactory.createSprite<UISprite>(chipPanel, "chipFrame", m_fpAtlas, "chipFrame",
			new Vector3(62f, 62f, 1f), Vector3.zero, UIWidget.Pivot.Center, false);
		selectChip(0);

		GameObject repeat = NGUIComponentFactory.createLabelButton(m_betPanel, "repeatBetBtn", m_fpAtlas, "zhxBtn1",
			new Vector3(120f, 46f, 1f), new Vector3(190f, 190f, 0f), "续押", GlobalFont.font);
		repeat.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			repeatLastBets();
		};
		m_betButtons.Add(repeat);
	}

	private void selectChip(int index)
	{
		m_chipIndex = index;
		m_chipMark.transform.localPosition = new Vector3((index - 1.5f) * 62f, 0f, -3f);
	}

	// The round's start: last round's bets are kept for the repeat button, and betting opens.
	public void Start()
	{
		m_data.ZeroBets();
		m_data.CanBet = true;
		setBetEnabled(true);
	}

	public void Update()
	{
		// Betting closes with the countdown (which the spin's start also stops).
		if (m_data.CanBet && m_mgr.m_timePanel != null && m_mgr.m_timePanel.IsFinished())
		{
			m_data.CanBet = false;
			setBetEnabled(false);
		}
	}

	private void bet(ForestPartyData.BetItem_E item)
	{
		if (!m_data.CanBet)
		{
			return;
		}
		int chip = CHIPS[m_chipIndex];
		if (!canAfford(chip))
		{
			showNotEnough();
			return;
		}
		sendBet(item, chip);
	}

	// Once a round, before any other bet: each item gets last round's stake again.
	private void repeatLastBets()
	{
		if (!m_data.CanBet || m_data.GetBetAmount() > 0)
		{
			return;
		}
		int sum = 0;
		for (int i = 0; i < (int)ForestPartyData.BetItem_E.Cnt; ++i)
		{
			sum += m_data.GetLastBet((ForestPartyData.BetItem_E)i);
		}
		if (sum == 0)
		{
			return;
		}
		if (!canAfford(sum))
		{
			showNotEnough();
			return;
		}
		for (int i = 0; i < (int)ForestPartyData.BetItem_E.Cnt; ++i)
		{
			int last = m_data.GetLastBet((ForestPartyData.BetItem_E)i);
			if (last > 0)
			{
				sendBet((ForestPartyData.BetItem_E)i, last);
			}
		}
	}

	// The round's stakes are taken to be paid from the gold shown, so all of them together must fit in it.
	private bool canAfford(int amount)
	{
		PlayerInfo player = GameStatics.instance.getLocalPlayer();
		return player != null && player.userData != null && (long)m_data.GetBetAmount() + amount <= player.userData.lGoldCoin;
	}

	private void showNotEnough()
	{
		if (GameKernalObjects.s_guiImplMgr != null)
		{
			GameKernalObjects.s_guiImplMgr.showMessage("金币不足,无法下注");
		}
	}

	private void sendBet(ForestPartyData.BetItem_E item, int amount)
	{
		IPCPackageWritter writter = new IPCPackageWritter(GlobalFrame.MDM_GF_GAME, SUB_C_FP_BET);
		writter.write((int)item);
		writter.write(amount);
		if (GameKernalObjects.remoteConnection != null)
		{
			GameKernalObjects.remoteConnection.sendRemotePackage(writter);
		}
		// The stake shows at once, the table total with it; the host's packets overwrite both.
		m_data.SetBet(item, m_data.GetBet(item) + amount, m_data.GetBetsTotal()[(int)item] + amount);
	}

	private void setBetEnabled(bool enabled)
	{
		Color color = enabled ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
		foreach (GameObject btn in m_betButtons)
		{
			UnityUtils.SetCollider(btn, enabled);
			foreach (UIWidget widget in btn.GetComponentsInChildren<UIWidget>())
			{
				widget.color = color;
			}
		}
	}

	private void onBetChanged(ForestPartyData.BetItem_E type, int val)
	{
		if ((int)type < (int)ForestPartyData.BetItem_E.Cnt)
		{
			m_lbBets[(int)type].text = val > 0 ? val.ToString() : string.Empty;
		}
	}

	private void onLossRatioArrayChanged()
	{
		for (int i = 0; i < (int)ForestPartyData.BetItem_E.Cnt; ++i)
		{
			m_lbRatios[i].text = "X" + m_data.GetLossRatio((ForestPartyData.BetItem_E)i);
		}
	}

	/// <summary>
	/// At the spin's stop: lights the winning colour and animal item (the current one of a three-auto-fire); all four
	/// animals of the colour for a colourful lotus, the animal in all three colours for a capture-all.
	/// </summary>
	public void highlightCurItem()
	{
		FpGameRetData ret = m_data.gameRetData;
		int id = ret.ResultType == (int)FpGameRetData.FpResult_E.ThreeAutoFire ? ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID() : 0;
		if (id < 0 || id > 2)
		{
			return;
		}
		int color = ret.GetColorType(id) - 1;
		// Gold animals (5-8) count as their plain kind.
		int animal = (ret.GetAniType(id) - 1) % 4;
		if (color < 0 || color > 2 || animal < 0)
		{
			return;
		}
		for (int c = 0; c < 3; ++c)
		{
			for (int a = 0; a < 4; ++a)
			{
				bool lit = ret.ResultType == (int)FpGameRetData.FpResult_E.ColorfulLotus ? c == color
					: ret.ResultType == (int)FpGameRetData.FpResult_E.CaptureAllInOneNet ? a == animal
					: c == color && a == animal;
				if (lit)
				{
					ForestPartyMisc.highlightCurItem(m_itemPanels[c * 4 + a], m_fpAtlas, "betBtn2", new Vector3(150f, 50f, 1f), new Vector3(0f, 0f, -3f), HIGHLIGHT_TIME);
				}
			}
		}
	}
}
