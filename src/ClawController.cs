using UnityEngine;

/// <summary>
/// Claw marks on the left or right of the screen; they fade out over fadeTime.
/// </summary>
public class ClawController : MonoBehaviour
{
	public UISprite leftClaw;
	public UISprite rightClaw;
	public float fadeTime = 1f;

	void Start()
	{
		leftClaw.alpha = 0f;
		rightClaw.alpha = 0f;
	}

	public void ShowClaw(bool isLeft)
	{
		UISprite claw = isLeft ? leftClaw : rightClaw;
		claw.alpha = 1f;
		TweenAlpha.Begin(claw.gameObject, fadeTime, 0f);
	}
}
