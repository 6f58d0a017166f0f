/*
 * Shows and hides hover tooltips for synthesis items, one tooltip per hovered sprite. Show builds
 * a panel at the sprite's position with a background and three labels whose text depends on the
 * item type, and caches it by sprite. Hide destroys that panel and removes it from the cache, so
 * the next Show builds it again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UISyntheElementTips
{
	public UISyntheElementTips(GameObject parentPanel)
	{
		m_parentPanel = parentPanel;
		m_tipCacheMap = new Dictionary<GameObject, GameObject>();
	}
	
	public void Show(GameObject sprite, ClientItem_E type)
	{
		// A sprite that already has a tip is skipped, so repeated hover events do not stack
		// tooltips.
		if(!m_tipCacheMap.ContainsKey(sprite))
		{
			GameObject goTip = NGUIComponentFactory.createPanel(m_parentPanel, sprite.name + "tips", Vector3.zero, false);
			// The tip is placed at the sprite's world position, not at a position relative to the
			// parent panel.
			goTip.transform.position = sprite.transform.position;

			UIAtlas iconAtlas = SpriteAtlasManager.instance.getAtlas(105);
			NGUIComponentFactory.createSprite<UISprite>(goTip, "introBg", iconAtlas, "introBg", new Vector3(66, -117, -29), UIWidget.Pivot.Center, true); 
			string titleStr = string.Empty;
			string canSyntheStr = string.Empty;
			string howToGetStr = string.Empty;

			// The three stone types and the three card-chip types fill all three texts.
			// Fertilizer, Kettle and Scissors fill only the middle text, and other types leave all
			// three empty, though the labels are still created.
			switch(type)
			{
				case ClientItem_E.GreenStone:
					titleStr = I18NReposite.instance.getResString(10008u);
					canSyntheStr = I18NReposite.instance.getResString(10009u);
					howToGetStr = I18NReposite.instance.getResString(10010u);
					break;
				case ClientItem_E.YellowStone:
					titleStr = I18NReposite.instance.getResString(10011u);
					canSyntheStr = I18NReposite.instance.getResString(10012u);
					howToGetStr = I18NReposite.instance.getResString(10013u);
					break;
				case ClientItem_E.RedStone:
					titleStr = I18NReposite.instance.getResString(10014u);
					canSyntheStr = I18NReposite.instance.getResString(10015u);
					howToGetStr = I18NReposite.instance.getResString(10016u);
					break;
				case ClientItem_E.CardChip10:
					titleStr = I18NReposite.instance.getResString(10017u);
					canSyntheStr = I18NReposite.instance.getResString(10018u);
					howToGetStr = I18NReposite.instance.getResString(10019u);
					break;
				case ClientItem_E.CardChip50:
					titleStr = I18NReposite.instance.getResString(10020u);
					canSyntheStr = I18NReposite.instance.getResString(10021u);
					howToGetStr = I18NReposite.instance.getResString(10022u);
					break;
				case ClientItem_E.CardChip100:
					titleStr = I18NReposite.instance.getResString(10023u);
					canSyntheStr = I18NReposite.instance.getResString(10024u);
					howToGetStr = I18NReposite.instance.getResString(10025u);
					break;
				case ClientItem_E.Fertilizer:
					canSyntheStr = I18NReposite.instance.getResString(82u);
					break;
				case ClientItem_E.Kettle:
					canSyntheStr = I18NReposite.instance.getResString(80u);
					break;
				case ClientItem_E.Scissors:
					canSyntheStr = I18NReposite.instance.getResString(81u);
					break;
			}
			
			NGUIComponentFactory.createLabel(goTip, "title", GlobalFont.font, new Vector3(66, -50, -30), 0, UIWidget.Pivot.Center, 30, 4290814310u, 
			                                 UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>().text = titleStr;

			NGUIComponentFactory.createLabel(goTip, "canSynthe", GlobalFont.font, new Vector3(-23f, -105, -30), 0, UIWidget.Pivot.Left, 20, 0xffffffff, 
			                                 UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>().text = canSyntheStr;
			
			NGUIComponentFactory.createLabel(goTip, "howToGet", GlobalFont.font, new Vector3(-23f, -167, -30), 0, UIWidget.Pivot.Left, 20, 0xffffffff, 
			                                 UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>().text = howToGetStr;

			m_tipCacheMap.Add(sprite, goTip);
		}
	}
	
	/// <summary>
	/// Does nothing for a sprite that has no cached tip.
	/// </summary>
	public void Hide(GameObject sprite)
	{
		GameObject goTip = null;
		if (m_tipCacheMap.TryGetValue(sprite, out goTip))
		{
			m_tipCacheMap.Remove(sprite);
			if (goTip != null)
			{
				GameObject.Destroy(goTip);
			}
		}
	}
	
	GameObject m_parentPanel;
	/// <summary>
	/// Maps each hovered sprite to the tip panel built for it.
	/// </summary>
	Dictionary<GameObject, GameObject> m_tipCacheMap;
}
