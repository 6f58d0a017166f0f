/*
 * Loads the pusher prefab whose file name depends on the current cell score. getPullarResPath
 * builds the path, and GetPullarByCelScoreFromFile loads the main asset of that bundle when
 * packing is on, keeps it in m_pullarPrefab and returns it.
 */
using UnityEngine;

/**
 * 
 * 资源读取处理类，会缓存读取后的资源
 * 
 **/
public class ResourceManagerImpl : ResourceManagerBase {
	private GameObject m_pullarPrefab;
	
	public ResourceManagerImpl() {
	}
	
	/// <summary>
	/// 由上层负责解析实例化封包
	/// </summary>
	public GameObject GetPullarByCelScoreFromFile() {
		string path = getPullarResPath();
		if (Com.USE_PACK) {
			AssetBundle bundle = AssetBundle.CreateFromFile(path);
			m_pullarPrefab = (GameObject)bundle.mainAsset;
			// Unload(false) releases the bundle but keeps the already loaded prefab usable.
			bundle.Unload(false);
		} else {
		}
		return m_pullarPrefab;
	}
	
	//文件名：pfPullpar80.prefab
	private string getPullarResPath() {
		string path = string.Empty;
		if(Com.USE_PACK) {
			path = Application.streamingAssetsPath + "/Prefab/Pusher/pfPullpar";
		} else {
			path = "Assets/RawAssets/Prefab/Pusher/pfPullpar";
		}
		// The score is appended except for the ThirtyRMB score or when standalone is enabled; e.g.
		// a score of 80 with packing gives ".../pfPullpar80.bundle".
		if(GameStatics.instance.cellScore != (int)CellScore_E.ThirtyRMB && !Com.isStandaloneEnabled) {
			path += GameStatics.instance.cellScore.ToString();
		}

		if(Com.USE_PACK) {
			path += ".bundle";
		} else {
			path += ".prefab";
		}
		return path;
	}
	
}
