using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window 1008, the gold ranking behind the "Ranking" button. Each show asks the host for the list (100,
/// SUB_C_RANK_LIST, no body) and shows "loading" until it comes: (100, SUB_S_RANK_LIST) i32 count, then per player
/// str32 nickname and i32 gold, best first. The first MAX_ROWS rows are shown, the top three in yellow.
/// </summary>
public class RankingWindowBehaviour_mono : WindowBaseBehaviour_mono
{
	// New: no numbers are named in the code for the ranking request and its answer.
	public const ushort SUB_C_RANK_LIST = 1090;
	public const ushort SUB_S_RANK_LIST = 1091;
	private const int MAX_ROWS = 10;

	private UILabel m_lbLoading;
	private List<UILabel[]> m_rows = new List<UILabel[]>();

	protected override int windowID
	{
		get
		{
			return 1008;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.3f;
		GameServerPackets.setHandler(SUB_S_RANK_LIST, onRankList);
	}

	protected override void windowResLoadComplete()
	{
		base.windowResLoadComplete();
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(203);
		NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "rankBg", atlas, "rankBg", new Vector3(0f, 0f, 0f), UIWidget.Pivot.Center, true);
		m_lbLoading = createLabel("lbLoading", new Vector3(0f, 0f, -1f), UIWidget.Pivot.Center);
		for (int i = 0; i < MAX_ROWS; ++i)
		{
			float y = 130f - i * 28f;
			m_rows.Add(new UILabel[]
			{
				createLabel("rank" + i, new Vector3(-150f, y, -1f), UIWidget.Pivot.Center),
				createLabel("name" + i, new Vector3(-110f, y, -1f), UIWidget.Pivot.Left),
				createLabel("gold" + i, new Vector3(160f, y, -1f), UIWidget.Pivot.Right),
			});
		}
		NGUIComponentFactory.createButton(base.gameObject, "btnClose", SpriteAtlasManager.instance.getAtlas((int)SPRITE_ATLAS_ID.COMMON), "btnClose", new Vector3(26f, 27f, 1f), new Vector3(190f, 180f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			hide();
		};
	}

	private UILabel createLabel(string name, Vector3 position, UIWidget.Pivot pivot)
	{
		UILabel label = NGUIComponentFactory.createLabel(base.gameObject, name, GlobalFont.font, position, 0, pivot, 18, (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
		label.text = string.Empty;
		return label;
	}

	protected override void onShow()
	{
		base.onShow();
		foreach (UILabel[] row in m_rows)
		{
			foreach (UILabel label in row)
			{
				label.text = string.Empty;
			}
		}
		m_lbLoading.text = "loading...";
		if (GameKernalObjects.remoteConnection != null)
		{
			GameKernalObjects.remoteConnection.sendRemotePackage(new IPCPackageWritter(GlobalFrame.MDM_GF_GAME, SUB_C_RANK_LIST));
		}
	}

	private void onRankList(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		int count = pkg.reader.ReadInt32();
		if (m_lbLoading == null)
		{
			return;
		}
		m_lbLoading.text = count > 0 ? string.Empty : "暂无排名";
		for (int i = 0; i < count && i < m_rows.Count; ++i)
		{
			string name = MemoryUtil.readString(pkg.reader, 32);
			int gold = pkg.reader.ReadInt32();
			string color = i < 3 ? "[ffff00]" : string.Empty;
			m_rows[i][0].text = color + (i + 1);
			m_rows[i][1].text = color + name;
			m_rows[i][2].text = color + gold;
		}
	}
}
