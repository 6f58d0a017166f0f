/*
 * Shows a gemstone drop. OnEnter builds a panel under this hint's object at (0, -400), with a
 * stone chosen by time, and attaches a rise to (0, -150). Its end adds a spinning green halo, and
 * a coroutine later removes the halo, shrinks the panel to 0.6 and moves it to (220, -330). The
 * compose button then pulses; at its peak the panel's parent is destroyed and DoNext is called. If
 * atlas 102 is missing, everything waits for GetCardChipHint's load subscriber.
 */
using UnityEngine;
using System.Collections;

public class GetGemstoneHint : Ihint{
	private DropItemHintMgr m_mgr = null;
	private GameObject m_composeBtn = null;
	private UIAtlas m_syntheAtlas = null;
	private GameObject m_gemstonePanel = null;
	private TweenEulerAngles m_te = null;
	private TweenScale m_composeBtnTs = null;

	public GetGemstoneHint():base(){}
	
	public override void OnInit (MonoBehaviour mgr) {
		m_mgr = (DropItemHintMgr)mgr;
		m_composeBtn = GameObject.Find("Image Button (compose)");
		Com.Assert(m_composeBtn != null, "composeBtn == null");
	}
	
	public override void OnEnter(float time){
		m_syntheAtlas = SpriteAtlasManager.instance.getAtlas(102);
		if(m_syntheAtlas == null){
			ResourceItem ri = GameKernalObjects.getResourceItem(1002);
			// The subscriber only needs an Ihint, so it calls back into this class's OnEnter.
			GameKernalObjects.resourceManager.load(ri, new GetCardChipHint.SyntheAtlasLoadSubscriber(this, time));
			return ;
		}

		m_gemstonePanel = NGUIComponentFactory.createPanel(gameObject, "gemstonePanel", new Vector3(0, -400, 0), false);
		// Checked from the top with inclusive bounds: 102.5 gives yellow, 103 and above red, 101
		// up to 102 green, and below 101 no stone is created, though the panel still gets its
		// tween.
		if(time >= 103){
			NGUIComponentFactory.createSprite<UISprite>(m_gemstonePanel, "RedStone", m_syntheAtlas, "redBaoZhuIcon",
                                                                      new Vector3(80, 50, 1), new Vector3(0, 0, -1),
                                                                      UIWidget.Pivot.Center, false);
		} else if(time >= 102){
			NGUIComponentFactory.createSprite<UISprite>(m_gemstonePanel, "YellowStone", m_syntheAtlas, "yelBaoZhuIcon",
                                                                      new Vector3(80, 50, 1), new Vector3(0, 0, -1),
                                                                      UIWidget.Pivot.Center, false);
		} else if(time >= 101){
			NGUIComponentFactory.createSprite<UISprite>(m_gemstonePanel, "GreenStone", m_syntheAtlas, "greBaoZhuIcon",
                                                                      new Vector3(80, 50, 1), new Vector3(0, 0, -1),
                                                                      UIWidget.Pivot.Center, false);
		}

		TweenPosition tp = m_gemstonePanel.AddComponent<TweenPosition>();
		tp.from = new Vector3(0, -400, 0);
		tp.to = new Vector3(0, -150, 0);
		tp.duration = 0.9f;
		tp.onFinishedAndDisabled = this.onFinishedGemstonePanelRise;
	}

	/// <summary>
	/// Restarting on every finish keeps the halo turning once every 3 s until its object is
	/// destroyed.
	/// </summary>
	void onFinishedTe(UITweener tween){
		tween.Reset();
		tween.Play(true);
	}

	void onFinishedGemstonePanelRise(UITweener tween){
		GameObject circleSprite = NGUIComponentFactory.createSprite<UISprite>(m_gemstonePanel, "circleSprite",
                                                                             GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "green_halo",
                                                                             new Vector3(), new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

		TweenAlpha ta = circleSprite.AddComponent<TweenAlpha>();
		ta.alpha = 0.0f;
		ta.from = 0.0f;
		ta.to = 1.0f;

		m_te = circleSprite.AddComponent<TweenEulerAngles>();
		m_te.from = new Vector3(0, 0, 0);
		m_te.to = new Vector3(0, 0, 360);
		m_te.duration = 3.0f;
		m_te.onFinishedAndDisabled = this.onFinishedTe;

		StartCoroutine("waitToDestroy");
	}

	/// <summary>
	/// Timeline: after 2 s a fade is added to the halo; after 1 s the halo is destroyed; the panel
	/// then shrinks over 0.2 s during a matching wait; finally a 0.9 s move whose end pulses the
	/// compose button.
	/// </summary>
	IEnumerator waitToDestroy(){
		yield return new WaitForSeconds(2.0f);
		TweenAlpha ta = m_te.gameObject.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0;

		yield return new WaitForSeconds(1.0f);

		if(m_te.gameObject != null){
			Destroy(m_te.gameObject);
		}

		TweenScale ts = m_gemstonePanel.AddComponent<TweenScale>();
		ts.from = new Vector3(1, 1, 1);
		ts.to = new Vector3(0.6f, 0.6f, 0.6f);
		ts.duration = 0.2f;
		yield return new WaitForSeconds(0.2f);

		TweenPosition tp = m_gemstonePanel.AddComponent<TweenPosition>();
		tp.from = new Vector3(0, -150, 0);
		tp.to = new Vector3(220, -330, 0);
		tp.duration = 0.9f;
		tp.onFinishedAndDisabled = this.onFinishedGemstonePanelFallDown;
	}

	void onFinishedGemstonePanelFallDown(UITweener tween){
		m_composeBtnTs = m_composeBtn.AddComponent<TweenScale>();
		m_composeBtnTs.from = new Vector3(1, 1, 1);
		m_composeBtnTs.to = new Vector3(1.4f, 1.4f, 1.4f);
		m_composeBtnTs.duration = 0.2f;
		m_composeBtnTs.onFinishedAndDisabled = this.onFinishedComposeBtnEnlarge;
	}

	void onFinishedComposeBtnEnlarge(UITweener tween){
		// Destroying the parent removes the panel too. Unity destroys at the end of the frame, so
		// the lines below still run, and the button's tween lives on the compose button and keeps
		// playing.
		if(m_gemstonePanel.transform.parent.gameObject != null){
			Destroy(m_gemstonePanel.transform.parent.gameObject);
		}

		m_mgr.DoNext();

		m_composeBtnTs.from = new Vector3(1.4f, 1.4f, 1.4f);
		m_composeBtnTs.to = new Vector3(1, 1, 1);
		m_composeBtnTs.duration = 0.2f;
		m_composeBtnTs.Reset();
		m_composeBtnTs.Play(true);
		m_composeBtnTs.onFinishedAndDisabled = this.onFinishedComposeBtnShrink;
	}

	void onFinishedComposeBtnShrink(UITweener tween){
		Destroy(tween);
	}
	
	public override void OnExit(){}
}
