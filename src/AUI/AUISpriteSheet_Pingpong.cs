/// <summary>
/// A sprite sheet that plays forward then back (PLAY_END at the far end, STOP back at the start).
/// </summary>
public class AUISpriteSheet_Pingpong : AUISpriteSheet
{
	public AUISpriteSheet_Pingpong(AUIAtlas atlas, string spriteName, float width, float height, int frameCount, float fps)
		: base(atlas, spriteName, width, height, frameCount, fps, AUISpriteSheetMode.PingPong)
	{
	}
}
