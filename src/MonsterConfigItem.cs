using System.Collections.Generic;
using UnityEngine;

// One monster's (or boss's) settings from the monster config (see MonsterManager): its blood and its animation
// clips for each state. A clip's sound plays with it; delayTime is how long it lasts where that matters (dying).
public class MonsterConfigItem
{
	public class AniCfg
	{
		public string m_name;
		public float m_speed;
		public string m_sound;
		public float m_delayTime;

		public AniCfg(string name, float speed, string sound, float delayTime)
		{
			m_name = name;
			m_speed = speed;
			m_sound = sound;
			m_delayTime = delayTime;
		}
	}

	public int id;
	public int blood;
	public List<AniCfg> m_idleList = new List<AniCfg>();
	public List<AniCfg> m_hitedList = new List<AniCfg>();
	public List<AniCfg> m_deadList = new List<AniCfg>();

	// Plays one clip of the list, picked at random, on the object's Animation, with its sound; null for an empty list.
	public static AniCfg play(GameObject go, List<AniCfg> list)
	{
		if (list == null || list.Count == 0)
		{
			return null;
		}
		AniCfg clip = list[Random.Range(0, list.Count)];
		Animation ani = go.animation;
		if (ani != null)
		{
			ani[clip.m_name].speed = clip.m_speed;
			ani.Play(clip.m_name);
		}
		if (!string.IsNullOrEmpty(clip.m_sound))
		{
			AudioManager.instance.PlayAudio(clip.m_sound, 0f, false, 0f, false);
		}
		return clip;
	}
}
