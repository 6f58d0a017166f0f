/// <summary>
/// One named sprite of an atlas. Its size comes from the atlas art; nothing is drawn without it.
/// </summary>
public class AUIImage : AUIDisplayObject
{
	public AUIAtlas atlas;
	public string spriteName;

	public AUIImage(AUIAtlas atlas, string spriteName)
	{
		this.atlas = atlas;
		this.spriteName = spriteName;
	}
}
