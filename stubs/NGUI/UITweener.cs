// Stands in for NGUI's UITweener: on each engine frame moves from its start (0) to its end (1) over
// duration, then (style Once, the only one src uses) stops and disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
	}

	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float duration = 1f;
	public int tweenGroup = 0;

	bool mForward = true;
	float mFactor = 0f;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor += (duration > 0f ? delta / duration : 1000f) * (mForward ? 1f : -1f);

		if (mForward ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			Sample(mFactor, true);
			enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp(factor, 0f, 1f), isFinished);
	}

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	// Back to the start of the current direction: 0 going forward, 1 going in reverse.
	public void ResetToBeginning()
	{
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor, false);
	}

	// The older NGUI name of ResetToBeginning.
	public void Reset()
	{
		ResetToBeginning();
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
