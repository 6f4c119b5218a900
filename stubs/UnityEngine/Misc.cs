// Stand-in for the Unity engine: camera, rays and physics, audio, animation, assets and inspector attributes (plain, nothing rendered or simulated).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		// A 60 degree perspective looking along the transform's forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = MathF.Tan(MathF.PI / 6), aspect = (float)Screen.width / Screen.height;
			var d = new Vector3((position.x / Screen.width * 2 - 1) * t * aspect, (position.y / Screen.height * 2 - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * Vector3.Norm(d));
		}
	}

	public struct Ray
	{
		internal Vector3 origin, direction;
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit { }

	public static class Physics
	{
		// No colliders are simulated, so a ray hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider { }

	// A state per added clip; Play records the clip as playing.
	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation)) return false;
			playing = animation;
			return true;
		}
		public bool IsPlaying(string name) { return playing == name; }
	}

	public sealed class AnimationState
	{
		public float normalizedTime { get; set; }
	}

	public struct Keyframe
	{
		internal float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Linear between keys, flat outside them; no keys gives 0.
	public sealed class AnimationCurve
	{
		Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AnimationClip : Object { }
	public sealed class AudioClip : Object { }

	// Sounds are silent; every clip counts as one second long.
	public sealed class AudioSource : Behaviour
	{
		double end = -1;
		public bool isPlaying { get { return Time.rt < end; } }
		public void Play() { end = Time.rt + 1; }
		public void Stop() { end = -1; }
		// As Unity: a "One shot audio" object that plays the clip and is destroyed when it ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var g = new GameObject("One shot audio");
			g.transform.position = position;
			g.AddComponent<AudioSource>().Play();
			Destroy(g, Math.Max(Time.timeScale, 0.01f));
		}
	}

	public class Material : Object { }
	public class RenderTexture : Object { }
	public sealed class Sprite : Object { }

	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
}
