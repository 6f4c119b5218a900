/*
 * Drives a two-state toggle: a rate from 0 to 1 places a sliding block and an inverted background
 * fill every LateUpdate, also in edit mode. On release, OnPress picks the side opposite the nearer
 * end, starts a real-time slide, swaps the eventOn/eventOff objects and sends the new state as a
 * bool to eventListener by method name.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SnipUISwitcher : MonoBehaviour
{
	public enum MODE
	{
		STATIC,
		UP,
		DOWN
	}

	public float rate;

	private SnipUISwitcher.MODE _mode;

	public Transform block;

	public UISwitcherBg switcherBg;

	/// <summary>
	/// 0 is idle, 1 is sliding toward 0, and 2 is sliding toward 1.
	/// </summary>
	private int rateAnimationMode;

	private float lastCheckTime;

	public GameObject eventListener;

	public string eventFuncName;

	public GameObject eventOn;

	public GameObject eventOff;

	public float distance = 30.948f;

	public SnipUISwitcher.MODE mode
	{
		get
		{
			return this._mode;
		}
		set
		{
			this._mode = value;
			if (this._mode == SnipUISwitcher.MODE.UP)
			{
				this.rate = 1f;
			}
			else if (this._mode == SnipUISwitcher.MODE.DOWN)
			{
				this.rate = 0f;
			}
		}
	}

	private void Start()
	{
		if (this.eventOn != null && this.eventOff != null)
		{
			if (this._mode == SnipUISwitcher.MODE.UP)
			{
				this.eventOff.SetActive(false);
				this.eventOn.SetActive(true);
			}
			else if (this._mode == SnipUISwitcher.MODE.DOWN)
			{
				this.eventOff.SetActive(true);
				this.eventOn.SetActive(false);
			}
		}
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
		if (this.rateAnimationMode == 2)
		{
			// Steps in real time at 5 units per second, so a full slide takes 0.2 s and ignores
			// Time.timeScale.
			this.rate += (Time.realtimeSinceStartup - this.lastCheckTime) * 5f;
			this.lastCheckTime = Time.realtimeSinceStartup;
			if (this.rate >= 1f)
			{
				this.rate = 1f;
				this.rateAnimationMode = 0;
			}
		}
		else if (this.rateAnimationMode == 1)
		{
			this.rate -= (Time.realtimeSinceStartup - this.lastCheckTime) * 5f;
			this.lastCheckTime = Time.realtimeSinceStartup;
			if (this.rate <= 0f)
			{
				this.rate = 0f;
				this.rateAnimationMode = 0;
			}
		}
		this.switcherBg.rate = 1f - this.rate;
		// Centres the travel on zero: with distance 30.948, rate 0 puts the block at x = -15.474
		// and rate 1 puts it at +15.474.
		this.block.localPosition = new Vector3(this.distance * (this.rate - 0.5f), this.block.localPosition.y, this.block.localPosition.z);
	}

	private void OnPress(bool isPressed)
	{
		if (!isPressed)
		{
			// Assigns _mode directly instead of through the mode property, so rate isn't snapped
			// and LateUpdate animates it; lastCheckTime is reset so the first step counts from the
			// release.
			if (this.rate < 0.5f)
			{
				this.lastCheckTime = Time.realtimeSinceStartup;
				this.rateAnimationMode = 2;
				this._mode = SnipUISwitcher.MODE.UP;
				if (this.eventOn != null && this.eventOff != null)
				{
					this.eventOff.SetActive(false);
					this.eventOn.SetActive(true);
				}
				if (this.eventListener != null)
				{
					this.eventListener.SendMessage(this.eventFuncName, true);
				}
			}
			else
			{
				this.lastCheckTime = Time.realtimeSinceStartup;
				this.rateAnimationMode = 1;
				this._mode = SnipUISwitcher.MODE.DOWN;
				if (this.eventOn != null && this.eventOff != null)
				{
					this.eventOff.SetActive(true);
					this.eventOn.SetActive(false);
				}
				if (this.eventListener != null)
				{
					this.eventListener.SendMessage(this.eventFuncName, false);
				}
			}
		}
	}
}
