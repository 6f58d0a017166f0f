// Stand-in for the NGUI UI plug-in's button feedback scripts UIButtonColor, UIButton, UIButtonScale and UIButtonOffset (NGUI 2.x),
// they keep their targets; the hover and press feedback is visual only and is not drawn here.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
}

public class UIButton : UIButtonColor
{
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
}
