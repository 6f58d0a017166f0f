/*
 * Shows a column of past round results, newest at the top, and keeps at most eight entries. Add
 * slides the existing entries down one slot and destroys the oldest when eight are already shown.
 * It then creates the new entry at the top slot. The entry's background, jackpot badge and animal
 * head depend on the result type read from ForestPartyManager's game result data, not on the
 * arguments. AddOneTAFRet stacks separate entries in a container panel that it creates on first
 * use, and DestroyTafRetPanel removes that container.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class FpHistoryResultPanel
{
    private const float StartLocalX = 28.07965f;
    private const float FirstStartLocalY = 258.6879f;
    private const float SecondStartLocalY = 235.5279f;
    private const float OffsetY = -58f;
    private GameObject m_tafRetPanel;

	private GameObject m_retPanel;
	/// <summary>
	/// Entries are stored oldest first: index 0 is the oldest and the last index is the newest.
	/// </summary>
	private List<GameObject> m_historyRetList;

	private UIAtlas m_fpAtlas;

	public FpHistoryResultPanel(GameObject parentPanel)
	{
		this.m_historyRetList = new List<GameObject>();
		this.m_fpAtlas = SpriteAtlasManager.instance.getAtlas(0x6b);
		this.m_retPanel = NGUIComponentFactory.createPanel(parentPanel, "historyResultPanel", new Vector3(-507.5442f, -296.947f, 3f), false);
		this.m_tafRetPanel = null;
	}

	public void Add(int aniType, int col, int bookMakerState)
	{
		string spriteName = string.Empty;
		int count = this.m_historyRetList.Count;
		if (count > 0)
		{
			// The top slot is 258.69 and the others start at 235.53 and step -58; with count 3 the
			// oldest goes to 235.53 - 116 = 119.53.
			Vector3 vector = new Vector3(StartLocalX, SecondStartLocalY + (OffsetY * (count - 1)), -2f);
			// Each entry takes the position of the next older one, so every entry moves down one
			// slot while index 0, the oldest, goes to the new bottom slot.
			int index = this.m_historyRetList.Count - 1;
			while (index > 0)
			{
				this.m_historyRetList[index].transform.localPosition = this.m_historyRetList[index - 1].transform.localPosition;
				index--;
			}
			this.m_historyRetList[0].transform.localPosition = vector;
		}
		// With eight entries present, the oldest has already been moved to the bottom slot and is
		// destroyed here. After the add the list holds eight again.
		if (count >= 8)
		{
			GameObject oldest = this.m_historyRetList[0];
			UnityEngine.Object.Destroy(oldest);
			this.m_historyRetList.RemoveAt(0);
		}
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
		GameObject panel = NGUIComponentFactory.createPanel(this.m_retPanel, "retItemPanel", new Vector3(StartLocalX, FirstStartLocalY, -2f), false);
		// Normal and Jackpot results use a background picked by col, and Jackpot also gets an "S"
		// label. The other handled types use fixed icons.
		switch (((FpGameRetData.FpResult_E)ForestPartyManager.instance.m_data.gameRetData.ResultType))
		{
			case FpGameRetData.FpResult_E.Normal:
				spriteName = ForestPartyMisc.GetAniSmallBgSpriteById(col);
				break;

			case FpGameRetData.FpResult_E.Jackpot:
				spriteName = ForestPartyMisc.GetAniSmallBgSpriteById(col);
				NGUIComponentFactory.createLabel(panel, "jackpotLab", GlobalFont.font, new Vector3(-18.84378f, -6.920013f, -1.65f), 0, UIWidget.Pivot.Center, 30, 0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>().text = "S";
				break;

			case FpGameRetData.FpResult_E.ThreeAutoFire:
				spriteName = "tafCircle";
				break;

			case FpGameRetData.FpResult_E.ColorfulLotus:
				spriteName = "lotusIcon";
				break;

			case FpGameRetData.FpResult_E.CaptureAllInOneNet:
				spriteName = "captureAllIcon";
				break;

			default:
				break;
		}
		NGUIComponentFactory.createSprite<UISprite>(panel, "colBg", this.m_fpAtlas, spriteName, new Vector3(48f, 47f, 1f), new Vector3(0f, 0f, 2f), UIWidget.Pivot.Center, false);
		spriteName = ForestPartyMisc.GetBookMakerStateSpriteName(bookMakerState);
		NGUIComponentFactory.createSprite<UISprite>(panel, "bookMakerState", this.m_fpAtlas, spriteName, new Vector3(20f, 20f, 1f), new Vector3(27.87979f, -12.6362f, 0f), UIWidget.Pivot.Center, false);
		UIAtlas anAtlas = atlas;
		// The animal head is drawn only when ResultType is one of the raw values 0, 1 or 4.
		if (((ForestPartyManager.instance.m_data.gameRetData.ResultType == 0) || (ForestPartyManager.instance.m_data.gameRetData.ResultType == 1)) || (ForestPartyManager.instance.m_data.gameRetData.ResultType == 4))
		{
			spriteName = ForestPartyMisc.GetAnimalHeadSpriteName(aniType);
			NGUIComponentFactory.createSprite<UISprite>(panel, "AniHead", anAtlas, spriteName, new Vector3(40f, 41f, 1f), new Vector3(0f, 0f, -1f), UIWidget.Pivot.Center, false);
		}
		this.m_historyRetList.Add(panel);
	}

	/// <summary>
	/// These entries are not kept in m_historyRetList. parentPanel is used only when the container
	/// is first created, and entry index i sits at y 55*i, so index 2 is at 110.
	/// </summary>
	public void AddOneTAFRet(GameObject parentPanel, int aniType, int color, int index)
	{
		if (this.m_tafRetPanel == null)
		{
			this.m_tafRetPanel = NGUIComponentFactory.createPanel(parentPanel, "tafPanels", new Vector3(245.7002f, -214.8131f, 3f), false);
		}
		GameObject panel = NGUIComponentFactory.createPanel(this.m_tafRetPanel, "panel", new Vector3(0f, 0f + (55 * index), 0f), false);
		string spriteName = ForestPartyMisc.GetAniSmallBgSpriteById(color);
		NGUIComponentFactory.createSprite<UISprite>(panel, "colBg", this.m_fpAtlas, spriteName, new Vector3(48f, 47f, 1f), new Vector3(0f, 0f, 2f), UIWidget.Pivot.Center, false);
		UIAtlas anAtlas = SpriteAtlasManager.instance.getAtlas(200);
		spriteName = ForestPartyMisc.GetAnimalHeadSpriteName(aniType);
		NGUIComponentFactory.createSprite<UISprite>(panel, "AniHead", anAtlas, spriteName, new Vector3(40f, 41f, 1f), new Vector3(0f, 0f, -1f), UIWidget.Pivot.Center, false);
	}

	/// <summary>
	/// This removes the container together with every entry added through AddOneTAFRet.
	/// </summary>
	public void DestroyTafRetPanel()
	{
		if (this.m_tafRetPanel != null)
		{
			UnityEngine.Object.Destroy(this.m_tafRetPanel);
		}
	}
}
