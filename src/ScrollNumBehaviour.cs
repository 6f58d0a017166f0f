using UnityEngine;

// One digit sprite of a ScrollNumGroupBehaviour; movingStep is the height of one digit, the distance of one scroll step.
public class ScrollNumBehaviour : MonoBehaviour
{
	public float movingStep;
}
