/*
 * Builds and plays a countdown hint near the left edge of the screen: a digit sprite that shrinks
 * into place once per second, framed by a background and two circles spinning in opposite
 * directions, plus a centred banner that grows in, holds and fades out. OnInit must run first; it
 * creates every object once and leaves the panel hidden. OnEnter then shows the panel, and the
 * appear coroutine starts all tweens together. Tween callbacks drive the rest: each finished digit
 * tween steps m_index down, and when it drops below zero the panel hides and the owning
 * SmallGameHintMgr is told the hint is done.
 */
using System.Collections;
using UnityEngine;

public class BarrierUpHint : Ihint
{
	private GameObject m_bg;
	private GameObject m_fore;
	private GameObject m_leftRot;
	private GameObject m_rightRot;
	private GameObject m_hintPanel;
	private GameObject m_barrierUpHint;
	private TweenScale m_bgScaleTween;
	private TweenScale m_foreScaleTween;
	private TweenEulerAngles m_leftRotTween;
	private TweenEulerAngles m_rightRotTween;
	/// <summary>
	/// Current countdown digit, also used as the sprite name looked up in the atlas, so the atlas
	/// must hold sprites named "0" up to the starting value.
	/// </summary>
	private int m_index;
	private int m_itemp;
	private UIAtlas m_fundationAtlas;
	private SmallGameHintMgr m_mgr;
	private GameObject m_midHint;
	private TweenAlpha m_midTweenAlpha;
	private TweenEulerAngles m_midTweenAngle;
	private TweenScale m_midTweenScale;
	private DynamicPlayAni_mono m_xAni;
	private DynamicPlayAni_mono m_starAni;
	private GameObject m_barrierUpHint2;
	public override void OnInit(MonoBehaviour mgr)
	{
		// The cast assumes the owner is a SmallGameHintMgr, whose CurHintFinished is called when
		// the countdown ends.
		this.m_mgr = (SmallGameHintMgr)mgr;
		this.m_hintPanel = NGUIPanelObjects.s_hintPanel;
		this.m_barrierUpHint = NGUIComponentFactory.createPanel(this.m_hintPanel, "BarrierUpPanel", new Vector3(0f, 30f, 11f), false);
		this.m_fundationAtlas = SpriteAtlasManager.instance.getAtlas(200);
		// All left-side widgets share x = -(Screen.width - 90) / 2, which is 45 pixels in from the
		// left edge of a centred panel; on a 1280-pixel-wide screen that is -595.
		this.m_bg = NGUIComponentFactory.createSprite<UISprite>(this.m_barrierUpHint, "tailgateUp", this.m_fundationAtlas, "tailgateUp", new Vector3((float)(-(float)(Screen.width - 90) / 2), -35f, 0f), UIWidget.Pivot.Center, true);
		this.m_leftRot = NGUIComponentFactory.createSprite<UISprite>(this.m_barrierUpHint, "circle ani", this.m_fundationAtlas, "circle ani", new Vector3((float)(-(float)(Screen.width - 90) / 2), -20f, 0f), UIWidget.Pivot.Center, true);
		this.m_rightRot = NGUIComponentFactory.createSprite<UISprite>(this.m_barrierUpHint, "circle ani", this.m_fundationAtlas, "circle ani", new Vector3((float)(-(float)(Screen.width - 90) / 2), -20f, 0f), UIWidget.Pivot.Center, true);
		this.m_fore = NGUIComponentFactory.createSprite<UISprite>(this.m_barrierUpHint, "foreSprite", this.m_fundationAtlas, "9", new Vector3((float)(-(float)(Screen.width - 90) / 2), -20f, 0f), UIWidget.Pivot.Center, true);
		this.m_bgScaleTween = this.m_bg.AddComponent<TweenScale>();
		this.m_bgScaleTween.to = new Vector3(91f, 108f, 1f);
		// Starting at 1.5 times the target, i.e. (136.5, 162, 1), gives a quick 0.1 s pop-in.
		this.m_bgScaleTween.from = this.m_bgScaleTween.to * 1.5f;
		this.m_bgScaleTween.duration = 0.1f;
		this.m_foreScaleTween = this.m_fore.AddComponent<TweenScale>();
		this.m_foreScaleTween.to = new Vector3(55f, 27f, 1f);
		this.m_foreScaleTween.from = this.m_foreScaleTween.to * 1.5f;
		this.m_foreScaleTween.duration = 1f;
		// These target sizes are replaced by setforeSprite before the first play; the finish
		// callback drives the countdown.
		this.m_foreScaleTween.onFinishedAndDisabled = new UITweener.OnFinished(this.OnForeFinished);
		this.m_leftRotTween = this.m_leftRot.AddComponent<TweenEulerAngles>();
		this.m_leftRotTween.from = new Vector3(0f, 0f, 0f);
		this.m_leftRotTween.to = new Vector3(0f, 0f, 360f);
		this.m_leftRotTween.duration = 1f;
		// Both circle tweens restart themselves in OnFinishRot, so they keep spinning for as long
		// as the panel is active.
		this.m_leftRotTween.onFinishedAndDisabled = new UITweener.OnFinished(this.OnFinishRot);
		this.m_rightRotTween = this.m_rightRot.AddComponent<TweenEulerAngles>();
		this.m_rightRotTween.from = new Vector3(0f, 0f, 360f);
		this.m_rightRotTween.to = new Vector3(0f, 0f, 0f);
		this.m_rightRotTween.duration = 1f;
		this.m_rightRotTween.onFinishedAndDisabled = new UITweener.OnFinished(this.OnFinishRot);
		this.m_barrierUpHint2 = NGUIComponentFactory.createPanel(this.m_barrierUpHint, "BarrierUpPanel2", Vector3.zero, false);
		// Fade-out tween for the banner; appear disables it so the banner stays opaque while it
		// grows in.
		this.m_midTweenAlpha = this.m_barrierUpHint2.AddComponent<TweenAlpha>();
		this.m_midTweenAlpha.from = 1f;
		this.m_midTweenAlpha.to = 0f;
		this.m_midTweenScale = this.m_barrierUpHint2.AddComponent<TweenScale>();
		this.m_midTweenScale.from = Vector3.zero;
		this.m_midTweenScale.to = Vector3.one;
		this.m_midTweenScale.duration = 1f;
		// After the banner grows from zero to full size over 1 s, waitToFadeMidHint holds it for
		// another second and then fades it.
		this.m_midTweenScale.onFinishedAndDisabled = new UITweener.OnFinished(this.onMidRotFinished);
		this.m_midHint = NGUIComponentFactory.createSprite<UISprite>(this.m_barrierUpHint2, "get_tailgate up", this.m_fundationAtlas, "get_tailgate up", Vector3.zero, UIWidget.Pivot.Center, true);
		NGUIComponentFactory.createSpriteAni(this.m_barrierUpHint2, "xAni01", new Vector3(371f, 403f, 1f), new Vector3(0f, 0f, 1f), SpriteAtlasManager.instance.getAtlas(272), 10, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
		NGUIComponentFactory.createSpriteAni(this.m_barrierUpHint2, "starAni01", new Vector3(371f, 403f, 1f), new Vector3(0f, 0f, -1f), SpriteAtlasManager.instance.getAtlas(271), 7, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
		// Hidden until OnEnter; the objects built above are reused by every later entry.
		this.m_barrierUpHint.SetActive(false);
	}
	public override void OnEnter(float time = 1f)
	{
		this.m_barrierUpHint.SetActive(true);
		// The float is truncated to the start digit, e.g. 3.7 gives 3, so the countdown shows 3,
		// 2, 1, 0 and lasts about four seconds.
		this.m_index = (int)time;
		// Started by name, so the method name must match this string.
		base.StartCoroutine("appear");
	}
	public override void OnExit()
	{
	}
	private IEnumerator appear()
	{
		this.m_bgScaleTween.Reset();
		this.m_bgScaleTween.Play(true);
		this.m_foreScaleTween.Reset();
		this.m_foreScaleTween.Play(true);
		this.m_leftRotTween.Reset();
		this.m_leftRotTween.Play(true);
		this.m_rightRotTween.Reset();
		this.m_rightRotTween.Play(true);
		// Restores full opacity left over from an earlier fade and keeps the fade tween off until
		// waitToFadeMidHint plays it.
		this.m_midTweenAlpha.alpha = 1f;
		this.m_midTweenAlpha.enabled = false;
		this.m_midTweenScale.Reset();
		this.m_midTweenScale.Play(true);
		// Shows the starting digit and sets the digit tween's sizes, replacing the ones given in
		// OnInit.
		this.setforeSprite();
		yield return 0;
		yield break;
	}
	private void OnForeFinished(UITweener tween)
	{
		this.m_index--;
		// Ends only after digit 0 has had its full second; starting at 3, the fourth finish takes
		// m_index to -1.
		if (this.m_index < 0)
		{
			this.m_barrierUpHint.SetActive(false);
			// Hands control back to the manager once the panel is hidden.
			this.m_mgr.CurHintFinished();
			return;
		}
		this.setforeSprite();
		this.m_foreScaleTween.Reset();
		this.m_foreScaleTween.Play(true);
	}
	private void setforeSprite()
	{
		UISprite component = this.m_fore.GetComponent<UISprite>();
		component.sprite = this.m_fundationAtlas.GetSprite(this.m_index.ToString());
		// Every digit shrinks from 1.4 times (35, 43, 1), i.e. (49, 60.2, 1), down to that size.
		this.m_foreScaleTween.to = new Vector3(35f, 43f, 1f);
		this.m_foreScaleTween.from = this.m_foreScaleTween.to * 1.4f;
		// The tick sound plays only for digits 2, 1 and 0; with a start of 3 the first digit is
		// silent.
		if (this.m_index < 3)
		{
			AudioManager.instance.PlayAudio("daoshu.ogg", 0f, false, 0f);
		}
	}
	private void OnFinishRot(UITweener tween)
	{
		// Restarting on finish turns the one-second rotation into an endless loop.
		tween.Reset();
		tween.Play(true);
	}
	private void onMidRotFinished(UITweener tween)
	{
		base.StartCoroutine("waitToFadeMidHint");
	}
	private IEnumerator waitToFadeMidHint()
	{
		// Holds the fully grown banner for one second before it fades.
		yield return new WaitForSeconds(1f);
		this.m_midTweenAlpha.Reset();
		this.m_midTweenAlpha.Play(true);
		yield break;
	}
	public BarrierUpHint()
	{
	}
}
