using UnityEngine;

/// <summary>
/// Bite marks over the screen when a dog bites; they fade out over fadeTime.
/// </summary>
public class DogBitController : MonoBehaviour
{
	public UISprite bitSprite;
	public float fadeTime = 1f;

	void Start()
	{
		bitSprite.alpha = 0f;
	}

	public void ShowBit()
	{
		bitSprite.alpha = 1f;
		TweenAlpha.Begin(bitSprite.gameObject, fadeTime, 0f);
	}
}
