using System.Collections.Generic;
using UnityEngine;

// The pool of idle audio channels: once a frame it takes back the channels whose sound has ended, for AudioManager to reuse.
public class IdleAudioManager
{
	private static readonly IdleAudioManager s_instance = new IdleAudioManager();

	private Stack<AudioManager.AudioChannel> m_idle = new Stack<AudioManager.AudioChannel>();

	public static IdleAudioManager instance
	{
		get { return s_instance; }
	}

	public AudioManager.AudioChannel take()
	{
		return m_idle.Count > 0 ? m_idle.Pop() : new AudioManager.AudioChannel();
	}

	public void Update()
	{
		List<AudioManager.AudioChannel> playing = AudioManager.instance.channels;
		for (int i = playing.Count - 1; i >= 0; i--)
		{
			if (playing[i].end <= Time.time)
			{
				m_idle.Push(playing[i]);
				playing.RemoveAt(i);
			}
		}
	}
}
