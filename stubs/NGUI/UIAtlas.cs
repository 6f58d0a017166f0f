// Stand-in for the NGUI UI plug-in's UIAtlas (NGUI 2.x), a named list of sprite rectangles on one material.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect outer;
		public Rect inner;
	}

	// An atlas loaded without its art has a blank material: a white texture of 256 x 256 (the size the
	// scratch card measures its cover in). Code that builds an atlas sets its own.
	Material mMaterial;
	public Material spriteMaterial
	{
		get
		{
			if (mMaterial == null)
			{
				mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
				mMaterial.mainTexture = new Texture2D(256, 256);
			}
			return mMaterial;
		}
		set { mMaterial = value; }
	}
	public List<Sprite> spriteList = new List<Sprite>();
	// An atlas loaded without its editor-made content (no sprite listed) answers each name with a
	// new sprite of unknown size, as the placeholder objects of the engine stand-in do.
	[SerializeField] bool mMakesMissing;

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		foreach (Sprite s in spriteList)
		{
			if (s.name == name)
				return s;
		}
		if (spriteList.Count == 0)
			mMakesMissing = true;
		if (!mMakesMissing)
			return null;
		Sprite made = new Sprite();
		made.name = name;
		spriteList.Add(made);
		return made;
	}
}
