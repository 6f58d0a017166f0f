using UnityEngine;

// A row of scrolling digits that NGUIComponentFactory.createScrollNumGroup builds in a clipped panel: one ScrollNumBehaviour a digit.
public class ScrollNumGroupBehaviour : MonoBehaviour
{
	public ScrollNumBehaviour[] scrollNumBehaviours;
	public int maxLen;
}
