using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// Bullets (the coins the launcher shoots) by bullet type. The bullet config names each type's prefab and where its
// skin sits in the coin texture (the material's main texture offset):
//   <bullets><bullet type="1" prefabID="130" offsetX="0" offsetY="0"/><bullet type="2" prefabID="130" offsetX="0.25" offsetY="0"/>...</bullets>
public class BulletManager
{
	private class BulletCfg
	{
		public int prefabID;
		public Vector2 offset;
	}

	private static readonly BulletManager s_instance = new BulletManager();

	private readonly Dictionary<int, BulletCfg> m_configs = new Dictionary<int, BulletCfg>();

	public static BulletManager instance
	{
		get { return s_instance; }
	}

	public void initialize(XmlDocument doc)
	{
		m_configs.Clear();
		if (doc == null)
		{
			Debug.LogError("BulletManager: no bullet config");
			return;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("bullet"))
		{
			BulletCfg cfg = new BulletCfg();
			cfg.prefabID = XmlConvert.ToInt32(e.GetAttribute("prefabID"));
			cfg.offset = new Vector2(readFloat(e, "offsetX"), readFloat(e, "offsetY"));
			m_configs[XmlConvert.ToInt32(e.GetAttribute("type"))] = cfg;
		}
	}

	private static float readFloat(XmlElement e, string name)
	{
		return e.HasAttribute(name) ? XmlConvert.ToSingle(e.GetAttribute(name)) : 0f;
	}

	// Offset of the type's skin; (0,0) for an unknown type.
	public Vector2 getTextureOffset(int type)
	{
		BulletCfg cfg;
		return m_configs.TryGetValue(type, out cfg) ? cfg.offset : Vector2.zero;
	}

	// A new bullet of that type in the bullet container, skinned for its type; null when the type or its prefab is unknown.
	public GameObject getBullet(int type)
	{
		BulletCfg cfg;
		if (!m_configs.TryGetValue(type, out cfg))
		{
			Debug.LogError("BulletManager: unknown bullet type " + type);
			return null;
		}
		GameObject prefab = PrefabManager.instance.getPrefab(cfg.prefabID);
		if (prefab == null)
		{
			Debug.LogError("BulletManager: no prefab " + cfg.prefabID + " for bullet type " + type);
			return null;
		}
		GameObject bullet = (GameObject)Object.Instantiate(prefab);
		GameObject container = GameKernalObjects.s_bulletContainer != null ? GameKernalObjects.s_bulletContainer : GameObject.Find("bulletContainer");
		if (container != null)
		{
			bullet.transform.parent = container.transform;
		}
		BulletBaseBehaviour_mono behaviour = bullet.GetComponent<BulletBaseBehaviour_mono>();
		if (behaviour == null)
		{
			behaviour = bullet.AddComponent<BulletBaseBehaviour_mono>();
		}
		behaviour.SetTextureOffset(type);
		return bullet;
	}
}
