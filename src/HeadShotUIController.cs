using UnityEngine;

/// <summary>
/// "Head shot" banner with the gold it paid. It stays one shot interval of the weapon
/// (fireRate, 0.5 to 1.5 s), so each shot's banner is seen.
/// </summary>
public class HeadShotUIController : MonoBehaviour
{
	public GameObject headShotObject;
	public UILabel goldLabel;
	public float fireRate = 1f;
	float hideTime;

	void Start()
	{
		headShotObject.SetActive(false);
	}

	void Update()
	{
		if(headShotObject.activeSelf && Time.time >= hideTime)
		{
			headShotObject.SetActive(false);
		}
	}

	public void ShowHeadShot(int gold)
	{
		goldLabel.text = "+" + gold;
		headShotObject.SetActive(true);
		hideTime = Time.time + Mathf.Clamp(fireRate, 0.5f, 1.5f);
	}
}
