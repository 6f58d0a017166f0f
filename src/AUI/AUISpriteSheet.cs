/// <summary>
/// Frame animation over an atlas: frameCount frames of width x height played at fps, advanced by
/// AUIStage.update. Once stops at the last frame with SPRITE_EVENT.PLAY_END; Loop wraps; PingPong
/// turns at the last frame with PLAY_END and at the first with SPRITE_EVENT.STOP, and goes on until stopped.
/// </summary>
public class AUISpriteSheet : AUIDisplayObject
{
	public AUIAtlas atlas;
	public string spriteName;

	private int m_frameCount;
	private float m_fps;
	private AUISpriteSheetMode m_mode;
	private int m_frame;
	private int m_direction = 1;
	private float m_elapsed;
	private bool m_playing;

	public AUISpriteSheet(AUIAtlas atlas, string spriteName, float width, float height, int frameCount, float fps)
		: this(atlas, spriteName, width, height, frameCount, fps, AUISpriteSheetMode.Once)
	{
	}

	protected AUISpriteSheet(AUIAtlas atlas, string spriteName, float width, float height, int frameCount, float fps, AUISpriteSheetMode mode)
	{
		this.atlas = atlas;
		this.spriteName = spriteName;
		this.width = width;
		this.height = height;
		m_frameCount = frameCount;
		m_fps = fps;
		m_mode = mode;
	}

	public int frame
	{
		get { return m_frame; }
	}

	public bool isPlaying
	{
		get { return m_playing; }
	}

	public void play(int startFrame)
	{
		m_frame = startFrame;
		m_direction = 1;
		m_elapsed = 0f;
		resume();
	}

	public void pause()
	{
		m_playing = false;
	}

	public void resume()
	{
		m_playing = true;
		AUIStage.instance.addUpdater(update);
	}

	public void stop()
	{
		m_playing = false;
		reset();
	}

	public void reset()
	{
		m_frame = 0;
		m_direction = 1;
		m_elapsed = 0f;
	}

	private bool update(float deltaTime)
	{
		if (!m_playing || m_fps <= 0f || m_frameCount <= 0)
		{
			return false;
		}
		m_elapsed += deltaTime;
		float step = 1f / m_fps;
		while (m_playing && m_elapsed >= step)
		{
			m_elapsed -= step;
			int next = m_frame + m_direction;
			if (next >= 0 && next < m_frameCount)
			{
				m_frame = next;
			}
			else if (m_mode == AUISpriteSheetMode.Loop)
			{
				m_frame = 0;
			}
			else if (m_mode == AUISpriteSheetMode.PingPong)
			{
				m_direction = -m_direction;
				dispatchEvent(new AUIEvent(next < 0 ? SPRITE_EVENT.STOP : SPRITE_EVENT.PLAY_END));
			}
			else
			{
				m_playing = false;
				dispatchEvent(new AUIEvent(SPRITE_EVENT.PLAY_END));
			}
		}
		return m_playing;
	}
}
