// Replacement for the parts of the NGUI library that the game uses: widgets, labels, sprites,
// buttons and tweens. Tweens run on real time, as NGUI's do, so they go on while time is frozen.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public float alpha = 1;

	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	int direction = 1;
	float lastRealTime = -1;

	public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp01(value); Sample(factor); } }

	public void Play() { Play(true); }

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		lastRealTime = -1;
		enabled = true;
	}

	public void ResetToBeginning() { tweenFactor = direction > 0 ? 0 : 1; }

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = lastRealTime < 0 ? 0 : now - lastRealTime;
		lastRealTime = now;
		// The factor moves linearly and the tween plays once. NGUI's tweens also shape the factor
		// with method and animationCurve, and can loop or ping-pong by style, which this stub
		// lacks.
		tweenFactor = factor + direction * (duration > 0 ? delta / duration : 1);
		if ((direction > 0 && factor >= 1) || (direction < 0 && factor <= 0))
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	protected override void Sample(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void Sample(float f)
	{
		if (from == null || to == null) return;
		transform.position = Vector3.Lerp(from.position, to.position, f);
		transform.rotation = Quaternion.Lerp(from.rotation, to.rotation, f);
	}
}
