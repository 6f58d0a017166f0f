// Stand-in for the NGUI UI plug-in's UICheckbox (NGUI 2.x, with Set public as the project calls it), a click toggles it; the check
// sprite shows the state, and onStateChange and the eventReceiver's functionName message report it.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public UISprite checkSprite;
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked { get { return mChecked; } set { Set(value); } }

	void Awake()
	{
		if (checkSprite != null)
			checkSprite.alpha = startsChecked ? 1f : 0f;
	}

	void Start()
	{
		if (eventReceiver == null)
			eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled)
			isChecked = !isChecked;
	}

	// Before Start this only sets the starting state; Start then applies and reports it.
	public void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null)
				checkSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mChecked == state)
			return;
		mChecked = state;
		if (checkSprite != null)
			checkSprite.alpha = state ? 1f : 0f;
		if (onStateChange != null)
			onStateChange(state);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}
