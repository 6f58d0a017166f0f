/*
 * Holds inspector-assigned UI atlases and publishes this instance to GameKernalObjects.s_gres on
 * Awake.
 */
using UnityEngine;

public class Gres:MonoBehaviour
{
	public UIAtlas m_bottomAtlas;				//底部图片资源集合
	public UIAtlas m_topAtlas;					//上部图片资源集合
	public UIAtlas m_leftAtlas;					//左部图片资源集合
	public UIAtlas m_rightAtlas;					//右部图片资源集合
	public UIAtlas m_loadingAtlas;				//loading

	private void Awake()
	{
		GameKernalObjects.s_gres = this;
	}
}
