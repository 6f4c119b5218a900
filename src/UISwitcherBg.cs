using UnityEngine;

/// <summary>
/// Background of an on/off switch: its "on" widget shows fully at rate 0 (switch up) and is gone
/// at rate 1.
/// </summary>
public class UISwitcherBg : MonoBehaviour
{
	public UISprite onBg;
	float _rate;

	public float rate
	{
		get { return _rate; }
		set
		{
			_rate = value;
			onBg.alpha = 1f - value;
		}
	}
}
