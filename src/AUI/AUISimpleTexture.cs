using UnityEngine;

/// <summary>
/// A whole texture (an item icon), sized to the texture when one is set.
/// </summary>
public class AUISimpleTexture : AUIDisplayObject
{
	private Texture m_texture;

	public Texture texture
	{
		get { return m_texture; }
		set
		{
			m_texture = value;
			if (value != null)
			{
				width = value.width;
				height = value.height;
			}
		}
	}
}
