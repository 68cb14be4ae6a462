using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/UI/Button Scale")]
public class ButtonScaleControl : MonoBehaviour {
	/// <summary>
	/// Size the target button will be when the mouse is pressed.
	/// </summary>
	
	public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);
	
	/// <summary>
	/// Size the target button springs up to after being pressed.
	/// </summary>
	
	public Vector3 bigger = new Vector3(1.05f, 1.05f, 1.05f);
	
	/// <summary>
	/// Duration of the size tween.
	/// </summary>
	
	public float duration = 0.05f;
	
	/// <summary>
	/// Change the duration of the upspring.
	/// </summary>	
	public float upspringTime = 0.05f;
	
	Transform tweenTarget;
	Vector3 mScale;
	bool mStarted = false;
    /// <summary>
    /// Guards against a new press restarting the bounce while one is playing.
    /// </summary>
    bool isPlaying=false;//防动画重
	
	void Start ()
	{
		tweenTarget = gameObject.transform;
		if (!mStarted)
		{
			mStarted = true;
			// Cannot trigger, because tweenTarget was just set to this transform.
			if (tweenTarget == null) tweenTarget = transform;
			// The rest scale is captured once. Later pulses return to this value, not to the
			// current scale.
			mScale = tweenTarget.localScale;
		}
	}

	/// <summary>
	/// Resets the scale when the button is hidden in mid-tween, so it does not reappear shrunk or
	/// enlarged.
	/// </summary>
	void OnDisable ()
	{
		// Hiding stops the bounce coroutine, so the next press may start a new one.
		isPlaying = false;
		if (mStarted && tweenTarget != null)
		{
			TweenScale tc = tweenTarget.GetComponent<TweenScale>();

			if (tc != null)
			{
				tc.value = mScale;
				
				tc.enabled = false;
			}
		}
	}

    IEnumerator OnPress(bool isPressed)
	{
		if(isPlaying)
			yield break;
		if (enabled && isPressed)
		{
            isPlaying=true;
			if (!mStarted) Start();
			// Sequence: shrink to mScale × pressed, then grow to the absolute scale bigger, then
			// return to mScale. The bigger step ignores mScale.
			TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : Vector3.one);
			yield return new WaitForSeconds (upspringTime);
			isPressed = false;
			TweenScale.Begin(tweenTarget.gameObject, duration, !isPressed ? bigger : Vector3.one);
			yield return new WaitForSeconds (upspringTime);
			TweenScale.Begin(tweenTarget.gameObject, duration, !isPressed ? mScale : Vector3.one);
            isPlaying=false;
		}
	}
}
