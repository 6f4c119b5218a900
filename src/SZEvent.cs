using UnityEngine;
using System.Collections;

/// <summary>
/// Base of timed mission events: once started it runs OnEventStart at startTime and OnEventEnd
/// at endTime, both in seconds after Start.
/// </summary>
public class SZEvent : MonoBehaviour
{
	public float startTime;
	public float endTime;
	public bool isDone;
	public bool isRunning;
	// Told once when the event is done.
	public System.Action<SZEvent> OnEventDone;

	protected void Start()
	{
		StartCoroutine(runEvent());
	}

	IEnumerator runEvent()
	{
		yield return new WaitForSeconds(startTime);
		OnEventStart();
		yield return new WaitForSeconds(endTime - startTime);
		OnEventEnd();
	}

	protected virtual void OnEventStart()
	{
		isRunning = true;
	}

	// An event not yet marked done is done at its end.
	protected virtual void OnEventEnd()
	{
		isRunning = false;
		if(!isDone)
		{
			isDone = true;
			if(OnEventDone != null)
			{
				OnEventDone(this);
			}
		}
	}
}
