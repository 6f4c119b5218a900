/*
 * ShowKillStreak shows the banner and sets a deadline, which Update checks each frame to hide it.
 */
using UnityEngine;

/// <summary>
/// Kill-streak banner ("x3") shown for showTime.
/// </summary>
public class KillStreakUIController : MonoBehaviour
{
	public GameObject streakObject;
	public UILabel numLabel;
	public float showTime = 1.5f;
	float hideTime;

	void Start()
	{
		streakObject.SetActive(false);
	}

	void Update()
	{
		if(streakObject.activeSelf && Time.time >= hideTime)
		{
			streakObject.SetActive(false);
		}
	}

	public void ShowKillStreak(int num)
	{
		numLabel.text = "x" + num;
		streakObject.SetActive(true);
		// A new streak during display moves the deadline, so it gets a full showTime.
		hideTime = Time.time + showTime;
	}
}
