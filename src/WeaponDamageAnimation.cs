/*
 * Swaps the number on a UILabel by fading out the old value and fading in the new one over
 * duration seconds, starting from aimTo.
 */
using UnityEngine;

public class WeaponDamageAnimation : MonoBehaviour {

	private bool isAniming = false;
	private int targetNum = 0;
	private int originalNum = 0;
	private float duration = 0f;
	private float startTime;
	private UILabel label; 

	// Use this for initialization
	void Start () {
		
		label=GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - startTime < duration){
			float f = 0f;



			int nas = (Time.time  - startTime < (duration / 2.0)) ? originalNum:targetNum;
			
			// Alpha is |2t/d − 1|: 1 at the start, 0 halfway and 1 at the end. With d = 1 s and t
			// = 0.25 s, alpha is 0.5.
			f= Mathf.Abs( ( (Time.time - startTime) / duration) *2f -1.0f);
			
			Color c = label.color;
			c.a=f;
			label.color = c;
			label.text=nas.ToString();
		}else{
			label.text = targetNum.ToString();
			Color c = label.color;
			c.a=1f;
			label.color = c;
		}
	}



	public void aimTo(int targetNum,float duration){
		// The label text must parse as an int.
		originalNum = int.Parse(label.text);
		this.targetNum = targetNum;
		this.duration = duration;
		startTime = Time.time;
	}

	//直接设定属性达成数值
	public void setTargetNum(int targetNum){
		this.targetNum = targetNum;
	}

}
