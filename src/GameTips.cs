using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The tip bubbles: hover tips of the HUD and the quick-collecting buttons, and the one-time first tips. Each kind is a picture of the
// foundation atlas (200) named "tips" + the kind, shown under a parent at a local position; given seconds, it hides itself after them.
// One bubble of a kind at a time: showing a kind again replaces it.
public class GameTips : MonoBehaviour
{
	public enum GameTips_E
	{
		JackpotTotal,
		GameCoinTotal,
		SpecialEnergy,
		FtRoomJackpot,
		FtSgCountDown,
		FtQcTips,
		Qc3,
		Qc9,
		Qc18,
		QcBtn3,
		QcBtn9,
		QcBtn18,
	}

	public static GameTips instance;

	private readonly Dictionary<GameTips_E, GameObject> m_shown = new Dictionary<GameTips_E, GameObject>();

	void Awake()
	{
		instance = this;
	}

	public void Show(GameTips_E type, GameObject parent, Vector3 pos, float secs = 0f)
	{
		Hide(type);
		if (parent == null)
		{
			Debug.LogWarning("GameTips: no parent for " + type);
			return;
		}
		GameObject tip = NGUIComponentFactory.createSprite<UISprite>(parent, "gameTips_" + type, SpriteAtlasManager.instance.getAtlas(200),
			"tips" + type, pos, UIWidget.Pivot.Center, true);
		TweenAlpha ta = tip.AddComponent<TweenAlpha>();
		ta.from = 0f;
		ta.to = 1f;
		ta.duration = 0.2f;
		m_shown[type] = tip;
		if (secs > 0f)
		{
			StartCoroutine(hideLater(type, tip, secs));
		}
	}

	public void Hide(GameTips_E type)
	{
		GameObject tip;
		if (m_shown.TryGetValue(type, out tip))
		{
			m_shown.Remove(type);
			if (tip != null)
			{
				Destroy(tip);
			}
		}
	}

	// Hides the bubble it was started for only: a newer bubble of the same kind keeps its own time.
	private IEnumerator hideLater(GameTips_E type, GameObject tip, float secs)
	{
		yield return new WaitForSeconds(secs);
		GameObject cur;
		if (m_shown.TryGetValue(type, out cur) && cur == tip)
		{
			Hide(type);
		}
	}
}
