// Stand-in for NGUI 2.x tweens: UITweener and TweenScale/Rotation/Position/Alpha, run each frame in real time while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	protected float factor;
	float lastRealtime;

	// A one-shot tween plays again from the start each time it is enabled.
	protected void OnEnable()
	{
		lastRealtime = Time.realtimeSinceStartup;
		if (style == Style.Once) factor = 0f;
	}

	// As NGUI's, in real time: tweens play while the game is paused.
	protected void Update()
	{
		float dt = Time.realtimeSinceStartup - lastRealtime;
		lastRealtime = Time.realtimeSinceStartup;
		factor += duration > 0f ? dt / duration : 1f;
		if (style == Style.Once && factor >= 1f)
		{
			Sample(1f);
			enabled = false;
			return;
		}
		Sample(style == Style.Loop ? factor % 1f : style == Style.PingPong ? 1f - Mathf.Abs(factor % 2f - 1f) : factor);
	}

	protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// Fades every widget of the object and its children.
	protected override void Sample(float f)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = Mathf.Lerp(from, to, f);
	}

	// Fades go from its widget's current alpha to alpha over duration.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = go.GetComponent<TweenAlpha>();
		if (t == null) t = go.AddComponent<TweenAlpha>();
		UIWidget w = go.GetComponent<UIWidget>();
		t.from = w != null ? w.alpha : 1f;
		t.to = alpha;
		t.duration = duration;
		t.style = Style.Once;
		t.factor = 0f;
		t.enabled = true;
		return t;
	}
}
