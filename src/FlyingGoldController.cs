using UnityEngine;

/// <summary>
/// Amount spent ("-30") that rises and fades out, then removes its object.
/// </summary>
public class FlyingGoldController : MonoBehaviour
{
	public UILabel numLabel;
	public float riseSpeed = 60f;
	float duration;
	float time;

	public void startNegativeAnim(int num, float time)
	{
		numLabel.text = "-" + num;
		numLabel.alpha = 1f;
		duration = time;
		this.time = 0f;
	}

	void Update()
	{
		if(duration > 0f)
		{
			time += Time.deltaTime;
			Vector3 p = transform.localPosition;
			transform.localPosition = new Vector3(p.x, p.y + riseSpeed * Time.deltaTime, p.z);
			numLabel.alpha = 1f - time / duration;
			if(time >= duration)
			{
				Destroy(gameObject);
			}
		}
	}
}
