/*
 * Finds the WeaponManagerLogic component on its named object when it wakes.
 */
using UnityEngine;

public class WeaponManagerBtn : MonoBehaviour {
	WeaponManagerLogic mWeaponManagerLogic;
	// Use this for initialization
	void Awake () {
		// Throws if no object named "WeaponManagerLogic" exists.
		mWeaponManagerLogic = GameObject.Find ("WeaponManagerLogic").GetComponent<WeaponManagerLogic> ();
	}
	
	void Start () {
	}

	void Update(){
	}

	void OnClick(){
	}
}
