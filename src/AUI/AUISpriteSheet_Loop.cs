/// <summary>
/// A sprite sheet that plays its frames round and round.
/// </summary>
public class AUISpriteSheet_Loop : AUISpriteSheet
{
	public AUISpriteSheet_Loop(AUIAtlas atlas, string spriteName, float width, float height, int frameCount, float fps)
		: base(atlas, spriteName, width, height, frameCount, fps, AUISpriteSheetMode.Loop)
	{
	}
}
