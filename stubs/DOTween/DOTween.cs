// Stand-in for DOTween: float tweens (To, DOMoveY) with ease and OnComplete, advanced each frame by a hidden runner object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad }

	public abstract class Tween
	{
		internal TweenCallback onComplete;
		internal Ease ease = Ease.OutQuad;

		// Moves on by dt seconds; true when done.
		internal abstract bool Advance(float dt);

		internal float Eval(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				default: return t * (2f - t);
			}
		}
	}

	public abstract class Tweener : Tween
	{
	}

	sealed class FloatTweener : Tweener
	{
		internal DOGetter<float> getter;
		internal DOSetter<float> setter;
		internal float from, to, duration, elapsed;
		bool started;

		internal override bool Advance(float dt)
		{
			// The start value is read on the first frame, as DOTween does.
			if (!started) { from = getter(); started = true; }
			elapsed += dt;
			float t = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
			setter(from + (to - from) * Eval(t));
			return t >= 1f;
		}
	}

	public class DOTween
	{
		static TweenRunner runner;

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			if (!runner)
			{
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			FloatTweener t = new FloatTweener { getter = getter, setter = setter, to = endValue, duration = duration };
			runner.tweens.Add(t);
			return t;
		}
	}

	sealed class TweenRunner : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		// Tweens started during this frame begin next frame; a finished tween is dropped, then its OnComplete runs.
		void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.Advance(Time.deltaTime)) continue;
				tweens.Remove(t);
				if (t.onComplete != null) t.onComplete();
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		// Moves the world y only (to whole units when snapping).
		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.position.y, y => { Vector3 p = target.position; p.y = snapping ? (float)System.Math.Round(y) : y; target.position = p; }, endValue, duration);
		}
	}
}
