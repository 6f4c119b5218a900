using UnityEngine;

public class WeaponBuffUp : MonoBehaviour {

	public UILabel label;

	// Use this for initialization
	void Start () {
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 relativeSize = label.relativeSize;
		float width = relativeSize.x;
		Vector3 scaleSize = label.transform.localScale;
		float labelWidth = width * scaleSize.x;

		//加上gap这个距离 避免靠的太近
		Vector3 v = this.transform.localPosition;
		// Keeps this object 5 units to the right of the label's scaled width, recomputed every
		// frame as the text changes.
		v.x = label.transform.localPosition.x + labelWidth+5f;
		this.transform.localPosition = v;
	}
}
