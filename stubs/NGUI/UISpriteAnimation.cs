// Stand-in for the NGUI UI plug-in's UISpriteAnimation (NGUI 2.x, with the project's additions AniMode, playMode, isMakePixelPerfect,
// startIndex and onFinishedPlayOne): steps the sibling UISprite through the atlas sprites named namePrefix..., sorted by name.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public enum AniMode { Sequence, NegativeSequence }
	public delegate void OnFinishedPlayOne();

	// Frames a second: 0 pauses, a negative rate plays backwards.
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	public AniMode playMode = AniMode.Sequence;
	public bool isMakePixelPerfect = false;
	// Frame that a loop starts again from.
	public int startIndex = 0;
	// Called each time a pass over the frames ends.
	public OnFinishedPlayOne onFinishedPlayOne;

	UISprite mSprite;
	List<string> mFrames = new List<string>();
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	void Start() { Reset(); }

	// Starts again from the first frame.
	public void Reset()
	{
		RebuildSpriteList();
		mActive = true;
		mDelta = 0f;
		mIndex = framesPerSecond < 0 ? mFrames.Count - 1 : 0;
		Show();
	}

	// Without any frame of that name in the atlas, the current sprite is the one frame.
	void RebuildSpriteList()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		mFrames.Clear();
		if (mSprite == null)
			return;
		if (mSprite.atlas != null)
		{
			foreach (UIAtlas.Sprite s in mSprite.atlas.spriteList)
			{
				if (string.IsNullOrEmpty(namePrefix) || s.name.StartsWith(namePrefix))
					mFrames.Add(s.name);
			}
		}
		if (mFrames.Count == 0 && !string.IsNullOrEmpty(mSprite.spriteName))
			mFrames.Add(mSprite.spriteName);
		mFrames.Sort(string.CompareOrdinal);
		if (playMode == AniMode.NegativeSequence)
			mFrames.Reverse();
	}

	void Show()
	{
		if (mSprite == null || mIndex < 0 || mIndex >= mFrames.Count)
			return;
		mSprite.spriteName = mFrames[mIndex];
		if (isMakePixelPerfect)
			mSprite.MakePixelPerfect();
	}

	void Update()
	{
		if (!mActive || mFrames.Count == 0 || framesPerSecond == 0)
			return;
		mDelta += Time.deltaTime;
		while (mActive && framesPerSecond != 0 && mDelta >= 1f / Mathf.Abs(framesPerSecond))
		{
			mDelta -= 1f / Mathf.Abs(framesPerSecond);
			int step = framesPerSecond > 0 ? 1 : -1;
			int next = mIndex + step;
			if (next < 0 || next >= mFrames.Count)
			{
				if (onFinishedPlayOne != null)
					onFinishedPlayOne();
				if (this == null || !loop)
				{
					mActive = false;
					return;
				}
				int start = Mathf.Clamp(startIndex, 0, mFrames.Count - 1);
				next = step > 0 ? start : mFrames.Count - 1 - start;
			}
			mIndex = next;
			Show();
		}
	}
}
