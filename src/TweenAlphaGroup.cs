using UnityEngine;

/// <summary>
/// Alpha tween over every widget under its object. Begin fades them to an alpha over a duration;
/// added bare, it flashes them once (out and back in over duration) and removes itself.
/// </summary>
public class TweenAlphaGroup : MonoBehaviour
{
	public float duration = 0.5f;
	public float alpha;
	public bool flash = true;
	UIWidget[] widgets;
	float[] from;
	float time;

	void Update()
	{
		if(widgets == null)
		{
			widgets = GetComponentsInChildren<UIWidget>();
			from = new float[widgets.Length];
			for(int i = 0; i < widgets.Length; i ++)
			{
				from[i] = widgets[i].alpha;
			}
		}
		time += Time.deltaTime;
		float f = Mathf.Clamp(time / duration, 0f, 1f);
		// A flash reaches alpha at half time and comes back.
		float r = flash ? 1f - Mathf.Abs(2f * f - 1f) : f;
		for(int i = 0; i < widgets.Length; i ++)
		{
			widgets[i].alpha = Mathf.Lerp(from[i], alpha, r);
		}
		if(f >= 1f)
		{
			if(flash)
			{
				Destroy(this);
			}else
			{
				enabled = false;
			}
		}
	}

	public static TweenAlphaGroup Begin(GameObject go, float duration, float alpha)
	{
		TweenAlphaGroup tween = go.GetComponent<TweenAlphaGroup>();
		if(tween == null)
		{
			tween = go.AddComponent<TweenAlphaGroup>();
		}
		tween.flash = false;
		tween.duration = duration;
		tween.alpha = alpha;
		tween.time = 0f;
		tween.widgets = null;
		tween.enabled = true;
		return tween;
	}
}
