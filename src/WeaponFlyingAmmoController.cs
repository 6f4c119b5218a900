/*
 * Shows a "+N" ammo label that rises 20 units, fades over the last third of time and then destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class WeaponFlyingAmmoController : MonoBehaviour {
	public UILabel label;

	public bool debug=false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Ticking debug plays one test run of +20 over 1 s.
		if(debug){
			startAnim(20,1.0f);
			debug = false;
		}

	}

	public void startAnim(int ammo,float time){
		label.text = "+" + ammo.ToString();
		Debug.Log("StartAnim:" + time);
		//在time的时间内移动一定距离...
		iTween.MoveTo(this.gameObject, iTween.Hash("position", this.gameObject.transform.localPosition+ 
		                                           new Vector3(0f,20,0f), "time", time, "islocal", true));

		//time的2/3之后开始耗时time/3的渐隐效果
		StartCoroutine(dismissDelay(time/3*2, time/3));

		// With time 1.5, the fade runs from 1.0 s to 1.5 s and the object is gone at 1.6 s.
		Destroy (this.gameObject,time+0.1f);
	}
	IEnumerator dismissDelay(float time,float duration){
		yield return new WaitForSeconds (time);
		TweenAlpha.Begin (label.gameObject, duration, 0);
	}

	

}
