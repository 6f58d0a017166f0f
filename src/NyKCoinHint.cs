/*
 * Shows a dropped coin that rises from the bottom with a sound, holds for 2 s, fades and is
 * destroyed 1 s later.
 */
using UnityEngine;
using System.Collections;

public class NyKCoinHint : Ihint{
	private DropItemHintMgr m_mgr = null;

	public NyKCoinHint():base(){}

	// Use this for initialization
	public override void OnInit (MonoBehaviour mgr) {
		m_mgr = (DropItemHintMgr)mgr;
	}

	/// <summary>
	/// Runs when the component is created. With Screen.height 700, the sprite rises from y = -350
	/// to y = -100.
	/// </summary>
	void Awake(){
		GameObject sprite = NGUIComponentFactory.createSprite<UISprite>(gameObject, "getKCoin", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "getKCoin",
                                                                       new Vector3(0, -Screen.height / 2f, 3), UIWidget.Pivot.Center, true);
		TweenPosition tp = sprite.AddComponent<TweenPosition>();
		tp.from = new Vector3(0, -Screen.height / 2f, 3);
		tp.to = new Vector3(0, -Screen.height / 7f, 3);
		tp.onFinishedAndDisabled = this.onFinishedTweenPos;
		tp.Reset();
		tp.Play(true);

		AudioManager.instance.PlayAudio("drop03.wav", 0.0f, false, 0.0f, false);
	}

	void onFinishedTweenPos(UITweener tween){
		StartCoroutine("waitToFadeout");
	}

	IEnumerator waitToFadeout(){
		yield return new WaitForSeconds(2.0f);
		
		TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0;
		ta.Reset();
		ta.Play(true);
		
		Destroy(gameObject, 1.0f);
		// Called at once rather than after the destroy, so the next hint starts while this one is
		// still fading.
		m_mgr.DoNext();
	}
}
