using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// Prefabs by prefab id. The prefab config names the resource (an asset bundle of the resource table) that holds each one:
//   <prefabs><prefab id="110" resID="110"/></prefabs>
// The prefab is the bundle's main asset: the copy the resource manager has loaded, else the bundle read here from its file.
public class PrefabManager
{
	public const int GLOBAL_FONT = 101;
	// The forest party's ball-opening effect.
	public const int FP_BALL_OPEN = 117;

	private static readonly PrefabManager s_instance = new PrefabManager();

	private Dictionary<int, int> m_resIds = new Dictionary<int, int>();
	private Dictionary<int, AssetBundle> m_bundles = new Dictionary<int, AssetBundle>();

	public static PrefabManager instance
	{
		get { return s_instance; }
	}

	public void initialize(XmlDocument doc)
	{
		foreach (XmlNode node in doc.GetElementsByTagName("prefab"))
		{
			m_resIds[XmlConvert.ToInt32(node.Attributes["id"].Value)] = XmlConvert.ToInt32(node.Attributes["resID"].Value);
		}
	}

	// -1 for a prefab id that the config lacks.
	public int getResID(int prefabId)
	{
		int resId;
		return m_resIds.TryGetValue(prefabId, out resId) ? resId : -1;
	}

	public GameObject getPrefab(uint prefabId)
	{
		return getPrefab((int)prefabId);
	}

	// Null when the prefab id or its resource is unknown or its file cannot be read.
	public GameObject getPrefab(int prefabId)
	{
		int resId = getResID(prefabId);
		object res = GameKernalObjects.resourceManager != null ? GameKernalObjects.resourceManager.getResource(resId) : null;
		if (res == null)
		{
			res = readBundle(resId);
		}
		AssetBundle bundle = res as AssetBundle;
		return (bundle != null ? bundle.mainAsset : res) as GameObject;
	}

	private AssetBundle readBundle(int resId)
	{
		AssetBundle bundle;
		if (!m_bundles.TryGetValue(resId, out bundle))
		{
			ResourceItem item = GameKernalObjects.getResourceItem(resId);
			if (item == null || !item.assetBundle)
			{
				return null;
			}
			bundle = AssetBundle.CreateFromFile(item.path);
			if (bundle != null)
			{
				m_bundles.Add(resId, bundle);
			}
		}
		return bundle;
	}
}
