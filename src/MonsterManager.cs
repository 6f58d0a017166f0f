using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// Monster and boss settings by MonsterType value. The monster config, like the forest party's, with blood and a
// clip list per state (idle, hited, dead); every list and attribute but id may be left out:
//   <monsters>
//     <monster id="1" blood="20">
//       <idle><ani name="idle" speed="1" sound="" delayTime="0"/></idle>
//       <hited><ani name="hit" speed="1" sound="hit.wav" delayTime="0"/></hited>
//       <dead><ani name="die" speed="1" sound="dead.wav" delayTime="1.5"/></dead>
//     </monster>
//   </monsters>
public class MonsterManager
{
	private static readonly MonsterManager s_instance = new MonsterManager();

	private readonly Dictionary<int, MonsterConfigItem> m_configs = new Dictionary<int, MonsterConfigItem>();

	public static MonsterManager instance
	{
		get { return s_instance; }
	}

	public void initialize(XmlDocument doc)
	{
		m_configs.Clear();
		if (doc == null)
		{
			Debug.LogError("MonsterManager: no monster config");
			return;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("monster"))
		{
			MonsterConfigItem item = new MonsterConfigItem();
			item.id = XmlConvert.ToInt32(e.GetAttribute("id"));
			item.blood = e.HasAttribute("blood") ? XmlConvert.ToInt32(e.GetAttribute("blood")) : 1;
			readClips(e, "idle", item.m_idleList);
			readClips(e, "hited", item.m_hitedList);
			readClips(e, "dead", item.m_deadList);
			m_configs[item.id] = item;
		}
	}

	private static void readClips(XmlElement monster, string state, List<MonsterConfigItem.AniCfg> list)
	{
		XmlNode node = monster.SelectSingleNode(state);
		if (node == null)
		{
			return;
		}
		foreach (XmlElement ani in node.SelectNodes("ani"))
		{
			list.Add(new MonsterConfigItem.AniCfg(ani.GetAttribute("name"), readFloat(ani, "speed", 1f), ani.GetAttribute("sound"), readFloat(ani, "delayTime", 0f)));
		}
	}

	private static float readFloat(XmlElement e, string name, float fallback)
	{
		return e.HasAttribute(name) ? XmlConvert.ToSingle(e.GetAttribute(name)) : fallback;
	}

	// Null for a type the config lacks.
	public MonsterConfigItem getMonsterConfig(int id)
	{
		MonsterConfigItem item;
		m_configs.TryGetValue(id, out item);
		return item;
	}
}
