using UnityEngine;

/// <summary>
/// Red screen flash when the player is hurt, stronger the less health is left; it fades out over
/// fadeTime. Disabled, it flashes no more.
/// </summary>
public class HurtFadeController : MonoBehaviour
{
	public UISprite hurtSprite;
	public float fadeTime = 1f;

	void Start()
	{
		hurtSprite.alpha = 0f;
	}

	// hp is the health left, out of 100.
	public void startHurt(int hp)
	{
		if(enabled)
		{
			hurtSprite.alpha = Mathf.Clamp(1f - hp / 100f, 0.4f, 1f);
			TweenAlpha.Begin(hurtSprite.gameObject, fadeTime, 0f);
		}
	}
}
