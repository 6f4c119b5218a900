/*
 * Spins its transform about z in repeating cycles: it accelerates to maxSpeed, decelerates at half
 * that rate until speed passes zero, then rests for two seconds.
 */
using UnityEngine;

public class SpinnerBtnRotation : MonoBehaviour
{
	public float speed;

	public float maxSpeed;

	public float acceleratedSpeed;

	public bool isUp;

	public bool isStatic;

	private float startFreeTime;

	private void Start()
	{
	}

	private void Update()
	{
		if (!this.isStatic)
		{
			if (this.isUp)
			{
				this.speed += this.acceleratedSpeed;
			}
			else
			{
				this.speed -= this.acceleratedSpeed / 2f;
			}
			// The cycle needs negative maxSpeed and acceleratedSpeed: at -10 per frame speed
			// reaches -300 in 30 frames, then +5 per frame takes 60 more frames.
			if (this.speed < this.maxSpeed && this.isUp)
			{
				this.speed = this.maxSpeed;
				this.isUp = false;
			}
			if (this.speed > 0f && !this.isUp)
			{
				this.speed = 0f;
				this.isUp = true;
				this.isStatic = true;
				this.startFreeTime = Time.time;
			}
		}
		else if (Time.time - this.startFreeTime > 2f)
		{
			this.isStatic = false;
		}
		Vector3 eulerAngles = base.transform.localRotation.eulerAngles;
		eulerAngles.z += this.speed * Time.smoothDeltaTime;
		base.transform.localRotation = Quaternion.Euler(eulerAngles);
	}
}
