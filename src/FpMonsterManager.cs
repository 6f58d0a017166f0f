/*
 * Reads the forest party monster definitions from XML and serves them by monster ID. Each
 * definition holds a prefab ID, a uniform scale and a list of idle animations. The single manager
 * instance is created in the static constructor, but initialize must run before any lookup; until
 * then, getMonsterConfig returns null and getPrefabID returns -1.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class FpMonsterCfg
{
    public int id;
    public int prefabID;
    public Vector3 scaleFactor;
    public List<MonsterConfigItem.AniCfg> m_idleList;

    /// <summary>
    /// A single scale factor becomes a uniform vector; for example, 1.5 gives (1.5, 1.5, 1.5).
    /// </summary>
    public FpMonsterCfg(int id, int prefabID, float scaleFactor)
    {
        this.id = id;
        this.prefabID = prefabID;
        this.scaleFactor = new Vector3(scaleFactor, scaleFactor, scaleFactor);
        m_idleList = new List<MonsterConfigItem.AniCfg>();
    }
}

public class FpMonsterManager
{
    private Dictionary<int, FpMonsterCfg> m_configMap;

    #region singleTon

    private static readonly FpMonsterManager c_instance;
    private static readonly byte[] c_staticLocker;

    private FpMonsterManager()
    {
        m_configMap = new Dictionary<int, FpMonsterCfg>();
    }

    /// <summary>
    /// The runtime runs a static constructor once, before the first use of the type, so the
    /// instance exists before the first read of instance.
    /// </summary>
    static FpMonsterManager()
    {
        c_staticLocker = new byte[0];
        if (c_instance == null)
        {
            lock (c_staticLocker)
            {
                if (c_instance == null)
                {
                    c_instance = new FpMonsterManager();
                }
            }
        }
    }

    public static FpMonsterManager instance
    {
        get { return c_instance; }
    }

    #endregion singleTon

    /// <summary>
    /// Every monster element must have id, prefabID and scaleFactor attributes and an idle child; a
    /// missing one leads to a NullReferenceException. XmlConvert parses numbers in invariant
    /// format.
    /// </summary>
    public void initialize(XmlDocument monsterDoc)
    {
        XmlNodeList monsterList = monsterDoc.GetElementsByTagName("monster");

        foreach (XmlNode monster in monsterList)
        {
            int id = System.Xml.XmlConvert.ToInt32(monster.Attributes["id"].Value);
            int prefabID = System.Xml.XmlConvert.ToInt32(monster.Attributes["prefabID"].Value);
            float scaleFactor = System.Xml.XmlConvert.ToSingle(monster.Attributes["scaleFactor"].Value);

            FpMonsterCfg monsterCfg = new FpMonsterCfg(id, prefabID, scaleFactor);

            XmlNode aniNode = monster.SelectSingleNode("idle");
            // Each ani element needs name, speed, sound and delayTime attributes, and they are
            // added in document order.
            XmlNodeList idleNodeList = aniNode.SelectNodes("ani");

            foreach (XmlNode idleNode in idleNodeList)
            {
                string name = idleNode.Attributes["name"].Value;
                // float.Parse uses the invariant culture here, like the XmlConvert calls above, so
                // decimal separators are read the same way.
                float speed = float.Parse(idleNode.Attributes["speed"].Value, System.Globalization.CultureInfo.InvariantCulture);
                string sound = idleNode.Attributes["sound"].Value;
                float delayTime = float.Parse(idleNode.Attributes["delayTime"].Value, System.Globalization.CultureInfo.InvariantCulture);
                MonsterConfigItem.AniCfg aniCfg = new MonsterConfigItem.AniCfg(name, speed, sound, delayTime);
                monsterCfg.m_idleList.Add(aniCfg);
            }

            // Dictionary.Add throws on a duplicate id, so a repeated id in the document, or a
            // second initialize with the same data, fails partway through.
            m_configMap.Add(id, monsterCfg);
        }
    }

    public int getPrefabID(int monsterID)
    {
        FpMonsterCfg monsterCfg = getMonsterConfig(monsterID);

        if (monsterCfg != null)
            return monsterCfg.prefabID;
        else
            return -1;
    }

    /// <summary>
    /// Returns null for an unknown ID instead of throwing.
    /// </summary>
    public FpMonsterCfg getMonsterConfig(int monsterID)
    {
        FpMonsterCfg monsterCfg = null;
        m_configMap.TryGetValue(monsterID, out monsterCfg);

        return monsterCfg;
    }
}
