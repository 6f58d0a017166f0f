using UnityEngine;

// The side panel of another player at the table (FundationUIBehaviour makes three, TablePlayers keeps them packed into slots):
// header, nickname and bullets left. showUser fades it in; hide fades it out, then TablePlayers.hidePlayerEnd moves the last
// occupied panel up into its slot; move slides it to a slot.
public class TablePlayerPanel : MonoBehaviour
{
	private const float FADE_TIME = 0.3f;

	public bool valid;
	public GlobalDef.tagUserData userData;
	// Built in Awake: the caller adds its collider and hover handlers right after AddComponent.
	public GameObject headerSprite;

	private TablePlayers m_tablePlayers;
	private GameObject m_content;
	private UILabel m_lbName;
	private UILabel m_lbBullet;
	private GameObject m_lbSync;
	private TweenAlpha m_fade;
	private TweenPosition m_move;

	public TablePlayers tablePlayers
	{
		set { m_tablePlayers = value; }
	}

	public int bulletLeft
	{
		set { m_lbBullet.text = value.ToString(); }
	}

	// The bullets the player fired since the last sync: a "-N" beside the count that fades in a second.
	public int bulletSync
	{
		set
		{
			if (m_lbSync != null)
			{
				Destroy(m_lbSync);
			}
			if (value <= 0)
			{
				return;
			}
			m_lbSync = NGUIComponentFactory.createLabel(m_content, "lbSync", GlobalFont.font, new Vector3(126f, -28f, -2f), 0,
				UIWidget.Pivot.Right, 12, 0xFFECDF90);
			m_lbSync.GetComponent<UILabel>().text = "-" + value;
			TweenAlpha ta = m_lbSync.AddComponent<TweenAlpha>();
			ta.from = 1f;
			ta.to = 0f;
			ta.duration = 1f;
			ta.onFinishedAndDisabled = delegate(UITweener tween) { Destroy(tween.gameObject); };
		}
	}

	void Awake()
	{
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
		m_content = NGUITools.AddChild(gameObject);
		m_content.name = "content";
		NGUIComponentFactory.createSprite<UISlicedSprite>(m_content, "background", atlas, "tablePlayerBg", new Vector3(130f, 46f, 1f),
			new Vector3(0f, 0f, 1f), UIWidget.Pivot.TopLeft, false);
		headerSprite = NGUIComponentFactory.createSprite<UISprite>(m_content, "header", atlas, "tablePlayerHeader", new Vector3(38f, 38f, 1f),
			new Vector3(4f, -4f, 0f), UIWidget.Pivot.TopLeft, false);
		m_lbName = NGUIComponentFactory.createLabel(m_content, "lbName", GlobalFont.font, new Vector3(46f, -6f, -1f), 0,
			UIWidget.Pivot.TopLeft, 12, 0xFFFFFFFF).GetComponent<UILabel>();
		m_lbBullet = NGUIComponentFactory.createLabel(m_content, "lbBullet", GlobalFont.font, new Vector3(46f, -24f, -1f), 0,
			UIWidget.Pivot.TopLeft, 12, 0xFFFFFF00).GetComponent<UILabel>();

		// Both tweens wait for their first use; the fade works on this object's UIPanel.
		m_fade = gameObject.AddComponent<TweenAlpha>();
		m_fade.duration = FADE_TIME;
		m_fade.enabled = false;
		m_fade.onFinishedAndDisabled = onFadeFinished;
		m_move = gameObject.AddComponent<TweenPosition>();
		m_move.duration = FADE_TIME;
		m_move.enabled = false;

		valid = false;
		GetComponent<UIPanel>().alpha = 0f;
		NGUITools.SetActive(m_content, false);
	}

	public bool isUser(GlobalDef.tagUserData data)
	{
		return userData != null && data != null && userData.dwUserID == data.dwUserID;
	}

	public void showUser(GlobalDef.tagUserData data)
	{
		userData = data;
		valid = true;
		m_lbName.text = data.szNickName;
		PlayerInfo player = GameStatics.instance.getPlayerInfo(data.wChairID);
		bulletLeft = player != null ? player.bulletLeft : 0;
		NGUITools.SetActive(m_content, true);
		fade(1f);
	}

	public void hide()
	{
		valid = false;
		fade(0f);
	}

	public void move(Vector3 pos)
	{
		m_move.from = transform.localPosition;
		m_move.to = pos;
		m_move.Reset();
		m_move.Play(true);
	}

	private void fade(float to)
	{
		m_fade.from = GetComponent<UIPanel>().alpha;
		m_fade.to = to;
		m_fade.Reset();
		m_fade.Play(true);
	}

	// The end of a fade-out (a showUser meanwhile makes it valid again and keeps it).
	private void onFadeFinished(UITweener tween)
	{
		if (valid)
		{
			return;
		}
		NGUITools.SetActive(m_content, false);
		userData = null;
		if (m_tablePlayers != null)
		{
			m_tablePlayers.hidePlayerEnd(this);
		}
	}
}
