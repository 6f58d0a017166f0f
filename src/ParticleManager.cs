using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// Plays particle effects: copies of effect prefabs, removed after their lifetime. The particle config gives each effect id its
// prefab and its lifetime in seconds (none: the effect stays):
//   <particles><particle id="18" prefabID="501" life="3"/></particles>
public class ParticleManager
{
	private class ParticleCfg
	{
		public int prefabId;
		public float life;
	}

	private static readonly ParticleManager s_instance = new ParticleManager();

	private Dictionary<int, ParticleCfg> m_configs = new Dictionary<int, ParticleCfg>();

	public static ParticleManager instance
	{
		get { return s_instance; }
	}

	public void initialize(XmlDocument doc)
	{
		foreach (XmlNode node in doc.GetElementsByTagName("particle"))
		{
			ParticleCfg cfg = new ParticleCfg();
			cfg.prefabId = XmlConvert.ToInt32(node.Attributes["prefabID"].Value);
			XmlAttribute life = node.Attributes["life"];
			cfg.life = life != null ? XmlConvert.ToSingle(life.Value) : 0f;
			m_configs[XmlConvert.ToInt32(node.Attributes["id"].Value)] = cfg;
		}
	}

	public GameObject PlayParticle(ParticleTypeEnum type, float life)
	{
		return PlayParticle((int)type, life);
	}

	// At a world position.
	public GameObject PlayParticle(ParticleTypeEnum type, Vector3 position, float life)
	{
		GameObject effect = PlayParticle((int)type, life);
		if (effect != null)
		{
			effect.transform.position = position;
		}
		return effect;
	}

	// Where the prefab places it.
	public GameObject PlayParticle(int id, float life)
	{
		ParticleCfg cfg;
		GameObject prefab = null;
		if (m_configs.TryGetValue(id, out cfg))
		{
			prefab = PrefabManager.instance.getPrefab(cfg.prefabId);
		}
		if (prefab == null)
		{
			Debug.LogWarning("no particle effect " + id);
			return null;
		}
		GameObject effect = Object.Instantiate(prefab) as GameObject;
		// A negative life takes the effect's own from the config.
		if (life < 0f)
		{
			life = cfg.life;
		}
		if (life > 0f)
		{
			Object.Destroy(effect, life);
		}
		return effect;
	}

	// Under a parent, placed in its space.
	public GameObject PlayParticle(int id, Transform parent, Vector3 localPosition, Vector3 localScale, Vector3 localEulerAngles, float life)
	{
		GameObject effect = PlayParticle(id, life);
		if (effect != null)
		{
			Transform t = effect.transform;
			t.parent = parent;
			t.localPosition = localPosition;
			t.localScale = localScale;
			t.localEulerAngles = localEulerAngles;
		}
		return effect;
	}
}
