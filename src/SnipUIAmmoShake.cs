/*
 * While snipUIManager.showLuckAmmo is set, the widget is pulsed red by lowering green and blue
 * from 1 to below 0.1 and back at 2 per second. A new pulse starts only after the colour has
 * returned to full.
 */
using UnityEngine;

public class SnipUIAmmoShake : MonoBehaviour {
	
	public UIWidget widget;
	public SnipUIManager snipUIManager;
	private float speed;
	private float rate;
	// Use this for initialization
	void Start () {
		speed = 0f;
		rate = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		if(rate >= 1f && snipUIManager.showLuckAmmo && speed == 0f)
		{
			speed = -2f;
		}else if(rate < 0.1f)
		{
			speed =2f;
		}else if(rate >= 1f)
		{
			rate = 1f;
			speed = 0f;
		}
		rate += speed * Time.deltaTime;
		
		widget.color = new Color(1f,rate,rate,widget.color.a);
	}
}
