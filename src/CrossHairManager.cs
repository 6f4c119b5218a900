using UnityEngine;

/// <summary>
/// Crosshair that spreads while the view moves, more for faster moves, and closes when it stops.
/// </summary>
public class CrossHairManager : MonoBehaviour
{
	public UISprite crossHair;
	public float maxSpread = 1.5f;
	public float spread = 1f;
	float targetSpread = 1f;
	Vector3 baseScale;

	void Start()
	{
		baseScale = crossHair.transform.localScale;
	}

	void Update()
	{
		spread = Mathf.Lerp(spread, targetSpread, Time.deltaTime * 10f);
		crossHair.transform.localScale = new Vector3(baseScale.x * spread, baseScale.y * spread, baseScale.z);
	}

	public void StartMove(float speed)
	{
		targetSpread = Mathf.Clamp(1f + speed * 0.05f, 1f, maxSpread);
	}

	public void EndMove()
	{
		targetSpread = 1f;
	}
}
