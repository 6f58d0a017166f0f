using UnityEngine;

/// <summary>
/// The sprite atlas component on the UI atlas prefab that AUIImage and AUISpriteSheet take their
/// frames from; its texture and sprite table are editor-made art.
/// </summary>
public class AUIAtlas : MonoBehaviour
{
	public Texture texture;
}
