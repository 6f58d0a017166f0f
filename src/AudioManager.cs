using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// Plays the game's sounds by file name. No sound is made here: it keeps which sounds play, from when until when.
// The audio config gives a sound's length in seconds; a sound it lacks ends as it starts:
//   <audios><audio file="daoshu.ogg" length="10"/></audios>
public class AudioManager
{
	public class AudioChannel
	{
		public string file;
		public bool loop;
		public bool music;
		public float start;
		public float end;
	}

	private static readonly AudioManager s_instance = new AudioManager();

	private Dictionary<string, float> m_lengths = new Dictionary<string, float>();
	// Ended ones stay until IdleAudioManager takes them back.
	private List<AudioChannel> m_channels = new List<AudioChannel>();

	public static AudioManager instance
	{
		get { return s_instance; }
	}

	public List<AudioChannel> channels
	{
		get { return m_channels; }
	}

	public void Initialize(XmlDocument doc)
	{
		foreach (XmlNode node in doc.GetElementsByTagName("audio"))
		{
			m_lengths[node.Attributes["file"].Value] = XmlConvert.ToSingle(node.Attributes["length"].Value);
		}
	}

	// delay: seconds before it starts; fadeIn: seconds to full volume; music: a music track, not an effect.
	public void PlayAudio(string file, float delay = 0f, bool loop = false, float fadeIn = 0f, bool music = false)
	{
		AudioChannel channel = IdleAudioManager.instance.take();
		channel.file = file;
		channel.loop = loop;
		channel.music = music;
		channel.start = Time.time + delay;
		float length;
		m_lengths.TryGetValue(file, out length);
		channel.end = loop ? float.MaxValue : channel.start + length;
		m_channels.Add(channel);
	}

	// Ends every copy of that sound once it has faded out over fadeOut seconds.
	public void StopAudio(string file, float fadeOut = 0f)
	{
		foreach (AudioChannel channel in m_channels)
		{
			if (channel.file == file)
			{
				channel.end = Mathf.Min(channel.end, Time.time + fadeOut);
			}
		}
	}

	// withDelayed: a sound still waiting out its delay counts too.
	public bool IsPlaying(string file, bool withDelayed = true)
	{
		float now = Time.time;
		foreach (AudioChannel channel in m_channels)
		{
			if (channel.file == file && now < channel.end && (withDelayed || now >= channel.start))
			{
				return true;
			}
		}
		return false;
	}
}
