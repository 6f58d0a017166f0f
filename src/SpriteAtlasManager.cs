/*
 * Keeps one shared map from atlas id to the prefab id that holds that atlas, read from the "item"
 * elements of an XML config. initialize must run before any lookup. GetPrefabID returns the prefab
 * id, or -1 for an unknown atlas. getAtlas fetches the prefab through PrefabManager and returns
 * its UIAtlas, or null when the id, the prefab or the component is missing.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SpriteAtlasManager
{
    public const int FP_GAME_ATLAS = (int)SpriteAtlasID_E.ForestParty;
    // Atlas ids of the spriteAtlas config.
    public enum SpriteAtlasType { E_QC_DraggedGemMovedAnim = 260, E_QC_BagAndButtonImage, E_QC_StartButtonAnim_1, E_QC_StartButtonAnim_2, E_QC_StartButtonAnim_3, E_PublicJackpotNumberImage, E_PublicHappyAnim, E_PublicFallCrystalAnim }
    private Dictionary<int, SpriteAtlasConfigItem> m_configMap;

    static readonly SpriteAtlasManager c_instance;
    static readonly byte[] c_staticLocker;

    private SpriteAtlasManager()
    {
        m_configMap = new Dictionary<int, SpriteAtlasConfigItem>();
    }

    /// <summary>
    /// The runtime runs a static constructor once, before the type is first used, so instance is
    /// set before any caller reads it.
    /// </summary>
    static SpriteAtlasManager()
    {
        c_staticLocker = new byte[0];
        if (c_instance == null)
        {
            lock (c_staticLocker)
            {
                if (c_instance == null)
                {
                    c_instance = new SpriteAtlasManager();
                }
            }
        }
    }

    public static SpriteAtlasManager instance
    {
        get
        {
            return c_instance;
        }
    }

    public void initialize(XmlDocument spriteAtlasDoc)
    {
        XmlNodeList node_list = spriteAtlasDoc.GetElementsByTagName("item");
        for (int i = 0, len = node_list.Count; i < len; i++)
        {
            XmlNode item_node = node_list.Item(i);            
            // Each item needs "id" and "prefabID" attributes; Dictionary.Add throws on a repeated
            // id, so each atlas id may appear once and initialize may run only once.
            int atlasId = XmlConvert.ToInt32(item_node.Attributes["id"].Value);
            int prefabId = XmlConvert.ToInt32(item_node.Attributes["prefabID"].Value);
            m_configMap.Add(atlasId, new SpriteAtlasConfigItem(atlasId, prefabId));
        }
    }

    public int GetPrefabID(int atlasId)
    {
        SpriteAtlasConfigItem atlasNode = null;
        if (m_configMap.TryGetValue(atlasId, out atlasNode)) {
            return atlasNode.prefabId;
        }
        return -1;
    }

    /// <summary>
    /// Looks the prefab up on each call; no UIAtlas is cached here.
    /// </summary>
    public UIAtlas getAtlas(int atlasId)
    {
        SpriteAtlasConfigItem atlasNode = null;
        UIAtlas atlas = null;
        if (m_configMap.TryGetValue(atlasId, out atlasNode))
        {
            GameObject atlasPrefab = PrefabManager.instance.getPrefab(atlasNode.prefabId);
            if (atlasPrefab != null)
            {
                atlas = atlasPrefab.GetComponent<UIAtlas>();
            }
        }
        return atlas;
    }

    private class SpriteAtlasConfigItem
    {
        public int atlasId;
        public int prefabId;

        public SpriteAtlasConfigItem(int atlasId, int prefabId) { this.atlasId = atlasId; this.prefabId = prefabId; }
    }
}
