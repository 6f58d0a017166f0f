/*
 * Shows a chest that rises from the bottom of the screen and then reveals the amount carried by a
 * dropped table item. Play first checks that the chest resource is loaded. If it is not, Play
 * starts a load whose subscriber calls Play again when the asset arrives. When the rise tween
 * ends, onFinishedTP builds the number and icon from the item passed to SetTableDropBehaviour, so
 * that call has to come before the rise finishes. waitToDestroy then fades out and removes the
 * whole panel.
 */
using UnityEngine;
using System.Collections;

//获得金币箱类型的提示
public class GetGoldBoxHint : MonoBehaviour 
{
	private TabledDropItemBehaviour m_tableDropBehaviour;

	public GetGoldBoxHint():base()
	{
		
	}

	public void SetTableDropBehaviour(TabledDropItemBehaviour behaviour)
	{
		this.m_tableDropBehaviour = behaviour;
	}

	public void Play()
	{
		// The sound plays on every call. When the resource still has to be loaded, it plays once
		// now and again when the subscriber re-enters Play.
		AudioManager.instance.PlayAudio("baoxiangdiaoluoC.ogg",0.0f,false,0.0f,false);
		
		object objRes = GameKernalObjects.resourceManager.getResource(2023);
		ResourceItem item = GameKernalObjects.getResourceItem(2023);
		
		if (objRes == null)
		{
			GameKernalObjects.resourceManager.load(item, new GetGoldBoxAniResSubscriber(this));
			return;
		}
		UIAtlas atlas = null;
		GameObject resObj = null;
		// With packing on, the resource is an AssetBundle whose main asset carries the atlas;
		// otherwise it is the prefab object itself.
		resObj = (Com.USE_PACK == true)?((AssetBundle)objRes).mainAsset as GameObject:objRes as GameObject;
		
		atlas = resObj.GetComponent<UIAtlas>();
		
		GameObject getGoldBoxPanel = NGUIComponentFactory.createPanel(this.gameObject,"getGoldBoxPanel",new Vector3(0,-400,0),false);
		UISpriteAnimation spriteAni = null;
		if(atlas != null)
		{
			spriteAni = NGUIComponentFactory.createSpriteAni(getGoldBoxPanel,"01",new Vector3(125,107,1),new Vector3(0,0,3),atlas,8,true,UIWidget.Pivot.Center).GetComponent<UISpriteAnimation>();
			// After the first full pass the animation restarts from frame index 4, so the opening
			// frames play only once. Clearing the handler stops this from running again.
			spriteAni.onFinishedPlayOne = delegate()
			{
				spriteAni.startIndex = 4;
				spriteAni.onFinishedPlayOne = null;
			};
		}
		
		TweenPosition tp = getGoldBoxPanel.AddComponent<TweenPosition>();
		tp.from = new Vector3(0,-400,3);
		tp.to = new Vector3(0,-155,3);
		tp.duration = 2f;
		tp.onFinishedAndDisabled = onFinishedTP;
	}

	private void onFinishedTP(UITweener tween)
	{
		GameObject numpanel = NGUIComponentFactory.createPanel((tween as TweenPosition).gameObject,"numPanel",new Vector3(0,0,0),false);
		int count = (int)m_tableDropBehaviour.targetItem.realCount;
		int numCount = MathUtils.GetNumDigits(count);
		int width = 20;
		// Digits go right to left, 20 units apart and centred on x = 0. For 305, numCount is 3 and
		// startX = 60/2 - 10 = 20, so 5 sits at 20, 0 at 0 and 3 at -20.
		float startX = width*numCount/2-width/2;

		string postfix = string.Empty;
		if(m_tableDropBehaviour.targetItem.subType == DropItemSubType.DropItemSubType_Crystal)
		{
			postfix = "lottery";
		}
		else
		{
			postfix = "goldCoin";
		}
		NGUIComponentFactory.createSprite<UISprite>(numpanel,"postfix",GameKernalObjects.s_guiImplMgr.m_balanceUIAtlas,postfix,new Vector3(0,-30,1),UIWidget.Pivot.Center);
		
		for(int i=0;i<numCount;i++)
		{
			int tem = count%10;
			NGUIComponentFactory.createSprite<UISprite>(numpanel,"num"+i.ToString(),GameKernalObjects.s_guiImplMgr.m_balanceUIAtlas,tem.ToString(),new Vector3(startX-width*i,0,1),UIWidget.Pivot.Center);
			count = count/10;
		}

		TweenScale tsb = numpanel.AddComponent<TweenScale>();
		tsb.from = new Vector3(0.2f,0.2f,0.2f);
		tsb.to = new Vector3(1f,1f,1f);

		StartCoroutine("waitToDestroy",(tween as TweenPosition).gameObject);
	}

	private IEnumerator waitToDestroy(GameObject obj)
	{
		yield return new WaitForSeconds(3f);
		TweenAlpha ta = obj.AddComponent<TweenAlpha>();
		ta.from = 1f;
		ta.to = 0f;
		yield return new WaitForSeconds(1f);
		GameObject.Destroy(obj);
	}

	#region Subscribers

	/// <summary>
	/// Only the AssetBundle and Object completions re-enter Play. A load error or a raw-bytes
	/// completion leaves the hint unshown.
	/// </summary>
	public class GetGoldBoxAniResSubscriber : IResourceLoadSubscriber {
		private GetGoldBoxHint m_behavior;
		public GetGoldBoxAniResSubscriber(GetGoldBoxHint behavior) {
			m_behavior = behavior;
		}
		public void onLoadStart(ResourceItem item)
		{
			
		}
		public void onLoadProgress(ResourceItem item, float progress)
		{
			
		}
		public void onLoadError(ResourceItem item, string error)
		{
			
		}
		public void onLoadEnd(ResourceItem item, byte[] fileBytes){
			
		}
		public void onLoadEnd(ResourceItem item, AssetBundle bundle) {
			m_behavior.Play();
		}
		public void onLoadEnd(ResourceItem item, UnityEngine.Object obj) {
			m_behavior.Play();
		}
	}

	#endregion
}
