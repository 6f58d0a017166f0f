using UnityEngine;

// Shows a loose texture on a UISprite: gives the sprite an atlas of its own that holds the whole texture under the sprite's name.
public class ImageLoader_mono : MonoBehaviour
{
	private Material m_material;

	public void imageLoad(Texture2D texture, UISprite sprite)
	{
		if (texture == null || sprite == null)
		{
			return;
		}
		UIAtlas atlas = gameObject.AddComponent<UIAtlas>();
		m_material = new Material(Shader.Find("Unlit/Transparent Colored"));
		m_material.mainTexture = texture;
		atlas.spriteMaterial = m_material;
		UIAtlas.Sprite entry = new UIAtlas.Sprite();
		entry.name = sprite.spriteName;
		entry.outer = new Rect(0f, 0f, texture.width, texture.height);
		entry.inner = entry.outer;
		atlas.spriteList.Add(entry);
		sprite.atlas = atlas;
	}

	void OnDestroy()
	{
		if (m_material != null)
		{
			Destroy(m_material);
		}
	}
}
