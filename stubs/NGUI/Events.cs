// Stand-in for NGUI 2.x input and sound: UICamera (with the host's Click), UIButtonMessage, NGUITools.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;

	// The camera of the scene's UI camera.
	public static Camera mainCamera
	{
		get
		{
			UICamera c = FindObjectOfType<UICamera>();
			return c != null ? c.GetComponent<Camera>() : null;
		}
	}

	// A UI camera needs a Camera beside it.
	void Awake()
	{
		if (GetComponent<Camera>() == null) gameObject.AddComponent<Camera>();
	}

	// Host helper: a tap on go (press, release, click). Ignored while the UI camera takes neither mouse nor touch,
	// and on an object whose collider is disabled (NGUI's rays hit only enabled colliders).
	public static void Click(GameObject go)
	{
		UICamera c = FindObjectOfType<UICamera>();
		Collider col = go.GetComponent<Collider>();
		if ((c != null && !c.useMouse && !c.useTouch) || (col != null && !col.enabled))
		{
			Debug.Log("tap on " + go.name + " ignored: UI input or its collider is off");
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	// Sends functionName to the target, or to this object when there is none.
	void OnClick()
	{
		if (enabled) (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	// The last clip played.
	public static AudioClip lastSound;

	public static void PlaySound(AudioClip clip)
	{
		PlaySound(clip, 1f, 1f);
	}

	// Silent when the clip is missing or the volume (times soundVolume) is about 0.
	public static void PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume * soundVolume <= 0.01f) return;
		lastSound = clip;
		Debug.Log("PlaySound " + clip.name);
	}
}
