/*
 * Shows a card-chip reward popup. OnEnter builds a panel with a background, two sprite animations
 * and the amount as digit sprites, then grows it from 0.1 to full scale. Completion callbacks and
 * one coroutine chain the rest: the digits fade out while a chip sprite fades in, the panel
 * shrinks and slides to (220, -330), and then the compose button found in OnInit pulses.
 * CurHintFinished is called midway through that pulse. If atlas 102 is not available, OnEnter
 * starts a load and is re-entered by the nested subscriber.
 */
using UnityEngine;
using System.Collections;

public class GetCardChipHint : Ihint{
	private GameObject m_cardChipHintPanel = null;
	private TweenScale m_ts = null;
	private GameObject m_composeBtn = null;
	private UIAtlas m_syntheATlas = null;
	private UIAtlas m_miscAtlas = null;
	private SmallGameHintMgr m_mgr = null;
	private GameObject m_showPanel = null;
	private string m_cardChipSpriteName;
	private TweenScale m_composeBtnTs = null;

	public GetCardChipHint():base(){}

	/// <summary>
	/// Must run before the animation chain reaches the compose button, because the button is looked
	/// up by name only here.
	/// </summary>
	public override void OnInit (MonoBehaviour mgr) {
		m_mgr = (SmallGameHintMgr)mgr;
		m_composeBtn = GameObject.Find("Image Button (compose)");
		Com.Assert(m_composeBtn != null, "composeBtn == null");
	}

	public override void OnEnter(float time){
		m_syntheATlas = SpriteAtlasManager.instance.getAtlas(102);
		// With the atlas missing, nothing is built yet. Resource item 1002 is loaded, and the
		// subscriber calls OnEnter again with the same time, which repeats this check.
		if(m_syntheATlas == null){
			ResourceItem ri = GameKernalObjects.getResourceItem(1002);
			GameKernalObjects.resourceManager.load(ri, new SyntheAtlasLoadSubscriber(this, time));
			return ;
		}

		m_miscAtlas = SpriteAtlasManager.instance.getAtlas(105);

		// The parent sits at (0, 50), the point onFinishedTs slides from. showPanel holds
		// everything that later fades away, while the chip sprite is added directly to the parent.
		m_cardChipHintPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "cardChipHintPanel", new Vector3(0, 50, 0), false);
		m_showPanel = NGUIComponentFactory.createPanel(m_cardChipHintPanel, "showPanel", new Vector3(0, 0, 0), false);

		NGUIComponentFactory.createSprite<UISprite>(m_showPanel, "cardChipBg", 
		                                                  GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
		                                                  "getSyntheElement", new Vector3(0, 0, 0), 
		                                                  UIWidget.Pivot.Center, true);

		NGUIComponentFactory.createSpriteAni(m_showPanel, "xAni01",
		                                           new Vector3(371, 403, 1), new Vector3(0, 0, 1),
		                                           SpriteAtlasManager.instance.getAtlas(272), 10, true,
		                                           UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
		
		NGUIComponentFactory.createSpriteAni(m_showPanel, "starAni01",
		                                           new Vector3(371, 403, 1), new Vector3(0, 0, -1),
		                                           SpriteAtlasManager.instance.getAtlas(271), 7, true,
		                                           UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);

		// The tests run from the top and include their bound: 75 fails the first and takes
		// suiPian50, 100 takes suiPian100, and anything under 50 takes suiPian10.
		if(time >= 100){
			m_cardChipSpriteName = "suiPian100";
		} else if(time >= 50){
			m_cardChipSpriteName = "suiPian50";
		} else{
			m_cardChipSpriteName = "suiPian10";
		}
		createNumSprites((int)time);

		// m_ts is reused. Here it grows the panel from 0.1 to 1 and then calls onFinishedTa;
		// waitToDestroy later rewrites its range, duration and callback for the shrink.
		m_ts = m_cardChipHintPanel.AddComponent<TweenScale>();
		m_cardChipHintPanel.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		m_ts.from = new Vector3(0.1f, 0.1f, 0.1f);
		m_ts.to = new Vector3(1, 1, 1);
		m_ts.Reset();
		m_ts.onFinishedAndDisabled = this.onFinishedTa;
		m_ts.Play(true);
	}

	/// <summary>
	/// Holds any Ihint plus its time and replays OnEnter when a load ends with an AssetBundle or an
	/// Object. The start, progress, error and byte-array callbacks take no action.
	/// </summary>
	public class SyntheAtlasLoadSubscriber : IResourceLoadSubscriber{
		private Ihint m_hint = null;
		private float m_time;
		public SyntheAtlasLoadSubscriber(Ihint hint, float time){
			m_hint = hint;
			m_time = time;
		}
		
		public void onLoadStart(ResourceItem item){}
		public void onLoadProgress(ResourceItem item, float progress){}
		public void onLoadError(ResourceItem item, string error){}
		public void onLoadEnd(ResourceItem item, byte[] fileBytes){}
		public void onLoadEnd(ResourceItem item, AssetBundle bundle){
			m_hint.OnEnter(m_time);
		}
		public void onLoadEnd(ResourceItem item, UnityEngine.Object obj){
			m_hint.OnEnter(m_time);
		}
	}

	/// <summary>
	/// Digits are placed right to left, units first. For 125 with three digits, fx = 30*3/2 - 15 =
	/// 30, so 5, 2 and 1 land at x = 10, -20 and -50 after the 20-unit left shift.
	/// </summary>
	private void createNumSprites(int num){
		int numDigits = MathUtils.GetNumDigits(num);
		float pW = 30.0f;
		float pH = 32.0f;
		float fx = pW * numDigits / 2 - pW / 2;
		for(int i = 0; i < numDigits; i++){
			int digit = num % 10;
			GameObject go = NGUIComponentFactory.createSprite<UISprite>(m_showPanel, "num" + i.ToString(), GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "pd" + digit.ToString(),
                                                                       new Vector3(fx - i * pW - 20.0f, -10.0f, -1), UIWidget.Pivot.Center, true);
			go.transform.localScale = new Vector3(pW, pH, 1);
			
			num /= 10;
		}
	}
	
	void onFinishedTa(UITweener tween){
		StartCoroutine("waitToDestroy");
	}

	/// <summary>
	/// After a 1 s pause, showPanel fades out and is destroyed when the fade ends, while the chip
	/// fades in from alpha 0. After another 1 s, the parent shrinks to 0.3 over 0.3 s.
	/// </summary>
	IEnumerator waitToDestroy(){
		
		yield return new WaitForSeconds(1.0f);

		TweenAlpha ta = m_showPanel.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0;
		ta.Play(true);
		ta.onFinishedAndDisabled = (tween)=>{Destroy(m_showPanel);};

		GameObject cardChipSprite = NGUIComponentFactory.createSprite<UISprite>(m_cardChipHintPanel, "cardChip", m_syntheATlas, m_cardChipSpriteName,
                                                     new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);
		ta = cardChipSprite.AddComponent<TweenAlpha>();
		ta.alpha = 0.0f;
		ta.from = 0.0f;
		ta.to = 1.0f;

		yield return new WaitForSeconds(1.0f);

		m_ts.from = new Vector3(1, 1, 1);
		m_ts.to = new Vector3(0.3f, 0.3f, 0.3f);
		m_ts.duration = 0.3f;
		m_ts.Reset();
		m_ts.Play(true);
		m_ts.onFinishedAndDisabled = this.onFinishedTs;
	}
	
	void onFinishedTs(UITweener tween){
		TweenPosition tp = m_cardChipHintPanel.AddComponent<TweenPosition>();
		tp.from = new Vector3(0, 50, 0);
		tp.to = new Vector3(220, -330, 0);
		tp.duration = 0.9f;
		tp.onFinishedAndDisabled = this.onFinishedTp;
		tp.Reset();
		tp.Play(true);
	}

	void onFinishedTp(UITweener tween){
		m_composeBtnTs = m_composeBtn.AddComponent<TweenScale>();
		m_composeBtnTs.from = new Vector3(1, 1, 1);
		m_composeBtnTs.to = new Vector3(1.4f, 1.4f, 1.4f);
		m_composeBtnTs.duration = 0.2f;
		m_composeBtnTs.onFinishedAndDisabled = this.onFinishedComposeBtnEnlarge;
	}
	
	/// <summary>
	/// The panel is removed and the manager notified before the button shrinks back, so the next
	/// hint can begin while the button returns to scale 1.
	/// </summary>
	void onFinishedComposeBtnEnlarge(UITweener tween){
		if(m_cardChipHintPanel != null){
			Destroy(m_cardChipHintPanel);
		}

		m_mgr.CurHintFinished();

		m_composeBtnTs.from = new Vector3(1.4f, 1.4f, 1.4f);
		m_composeBtnTs.to = new Vector3(1, 1, 1);
		m_composeBtnTs.duration = 0.2f;
		m_composeBtnTs.Reset();
		m_composeBtnTs.Play(true);
		m_composeBtnTs.onFinishedAndDisabled = this.onFinishedComposeBtnShrink;
	}
	
	void onFinishedComposeBtnShrink(UITweener tween){
		// Removes only the TweenScale component; the button itself stays, and the next pulse adds
		// a fresh tween.
		Destroy(tween);
	}

	public override void OnExit(){}
}
