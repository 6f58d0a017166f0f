// Stand-in for the NGUI UI plug-in's UIPopupList (NGUI 2.x), a drop-down list; it keeps its settings and items (nothing opens).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public enum Position { Auto, Above, Below }

	public UIAtlas atlas;
	public UIFont font;
	public UILabel textLabel;
	public string backgroundSprite;
	public string highlightSprite;
	public Position position = Position.Auto;
	public List<string> items = new List<string>();
	public float textScale = 1f;
}
