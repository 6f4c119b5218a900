using UnityEngine;

/// <summary>
/// Arrow pointing where the hurt came from (angle in degrees from the view, clockwise); it fades
/// out over showTime.
/// </summary>
public class HurtDirectorController : MonoBehaviour
{
	public UISprite director;
	public float showTime = 1f;

	void Start()
	{
		director.alpha = 0f;
	}

	public void GotHurt(float angle)
	{
		director.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -angle));
		director.alpha = 1f;
		TweenAlpha.Begin(director.gameObject, showTime, 0f);
	}
}
