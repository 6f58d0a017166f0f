// Stand-in for the NGUI UI plug-in's UITweener (NGUI 2.x, with the project's onFinishedAndDisabled, playReverse and updateFactor),
// the base of the tweens; it moves a factor between 0 and 1 over simulated time each frame and has the subclass apply it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);
	// Maps (from, to, factor) to the value; lerp-like functions of the game's MathUtils.
	public delegate float UpdateFactor(float from, float to, float factor);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;
	// Called after a Once tween has reached its end and disabled itself.
	public OnFinished onFinishedAndDisabled;
	public UpdateFactor updateFactor;

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;
	int mPlays = 0;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	// Simulated time runs at scale 1, so ignoreTimeScale changes nothing here.
	protected void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime)
			return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor - (float)System.Math.Floor(-mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
			Finish();
		else
			Sample(mFactor, false);
	}

	// The end of a Once tween: the last value, then the callbacks; it disables itself unless a
	// callback started it again.
	void Finish()
	{
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, true);
		int plays = mPlays;
		if (onFinished != null)
			onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		if (plays != mPlays || this == null)
			return;
		enabled = false;
		if (onFinishedAndDisabled != null)
			onFinishedAndDisabled(this);
	}

	void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = 1f - Bounce(1f - val); break;
			case Method.BounceOut: val = Bounce(val); break;
		}
		if (updateFactor != null)
			val = updateFactor(0f, 1f, val);
		OnUpdate(val, isFinished);
	}

	// The usual four-arc bounce curve from 0 to 1.
	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Plays on from the current factor towards the end (forward) or the start.
	public void Play(bool forward)
	{
		float a = Mathf.Abs(amountPerDelta);
		mAmountPerDelta = forward ? a : -a;
		++mPlays;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void playReverse() { Play(false); }

	// Back to the start of the current direction, with the delay to wait again.
	public void Reset()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		++mPlays;
		Sample(mFactor, false);
	}
}
