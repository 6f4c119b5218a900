/*
 * Runs a repeating display loop for a weapon. A coroutine started on enable turns the first child
 * around y in two iTween steps that total -360 degrees. Between those steps it opens a firing
 * window through isFiring, and only then does Update tick the state machine. The fire state calls
 * Fire every fireSpeed seconds, which replays a "Fire" animation and plays fireSnd.
 */
using UnityEngine;
using System.Collections;

public class WeaponBoltRotationAndFire : MonoBehaviour {

	/// <summary>
	/// Turns rotationItem by -speed degrees per second around local y for 3 to 6 random seconds,
	/// then hands over through changeToRandomState.
	/// </summary>
	private class RotationState : FSMBaseState{
		private WeaponBoltRotationAndFire weaponUIRotationAndFire;
		private float endTime;
		public RotationState(FSMStateMachine stateMachine,WeaponBoltRotationAndFire weaponUIRotationAndFire) : base(stateMachine){
			this.weaponUIRotationAndFire = weaponUIRotationAndFire;
		}
		
		public override void DoEnter ()
		{
			endTime = Time.time+Random.Range(3.0f,6.0f);
		}

		public override void DoExecute(){
			Vector3 eulerAngles = weaponUIRotationAndFire.rotationItem.transform.localRotation.eulerAngles;
			eulerAngles.y-= weaponUIRotationAndFire.speed*Time.deltaTime;
			weaponUIRotationAndFire.rotationItem.transform.localRotation = Quaternion.Euler(eulerAngles);
			if(Time.time > endTime){
				weaponUIRotationAndFire.changeToRandomState();
			}
		}
		public override void DoExit ()
		{

		}
	}

	private class FireState : FSMBaseState{
		private WeaponBoltRotationAndFire weaponUIRotationAndFire;
		private float endTime;
		//上次开火时间
		private float lastFireTime;

		public FireState(FSMStateMachine stateMachine,WeaponBoltRotationAndFire weaponUIRotationAndFire) : base(stateMachine){
			this.weaponUIRotationAndFire = weaponUIRotationAndFire;
		}

		public override void DoEnter (){
			// The window matches StartAnimation: fireSpeed 0.2 gives 0.4 to 2 s, while fireSpeed
			// 0.5 hits both caps and gives 1 to 3 s.
			float minTime = weaponUIRotationAndFire.fireSpeed*2;
			float maxTime = weaponUIRotationAndFire.fireSpeed*10;
			if(minTime>1.0f)minTime = 1.0f;
			if(maxTime>3.0f)maxTime = 3.0f;
			endTime = Time.time+Random.Range(minTime,maxTime);
			// -1 lets the first DoExecute check pass once Time.time exceeds fireSpeed - 1, so a
			// shot normally fires on the first firing frame.
			lastFireTime = -1f;
		}
		
		public override void DoExecute(){
			// fireSpeed is read on every frame, so SetFireSpeed takes effect from the next shot.
			if(Time.time > lastFireTime + weaponUIRotationAndFire.fireSpeed){
				weaponUIRotationAndFire.Fire();
				lastFireTime = Time.time;
			}
		}
		public override void DoExit ()
		{
			
		}
	}

	public AudioClip fireSnd;
	public float speed;
	//开火频率
	public float fireSpeed;
	
	private FSMStateMachine stateMachine;
	private RotationState rotationState;
	private FireState fireState;
	private GameObject rotationItem;
	public bool isFiring;


	// Use this for initialization
	void Start () {
	}

	void changeToRandomState(){
		stateMachine.changeToNextState(fireState);
	}
	
	// Update is called once per frame
	void Update () {
		if(isFiring){
			stateMachine.FSMUpdate();
		}
	}

	void OnEnable(){
		// Built only once and kept across disable and enable; GetChild(0) needs at least one
		// child.
		if(stateMachine == null){
			rotationItem = transform.GetChild(0).gameObject;
			stateMachine = new FSMStateMachine();
			rotationState = new RotationState(stateMachine,this);
			fireState = new FireState(stateMachine,this);
		}
		rotationItem.transform.localRotation = Quaternion.identity;

		changeToRandomState();
		StartCoroutine("StartAnimation");
	}

	void OnDisable(){
		StopAllCoroutines();
	}

	IEnumerator StartAnimation(){
		while(true){
			isFiring = false;
			yield return new WaitForSeconds(1.0f);
			// The 8.5 s wait leaves 1.5 s after this 7 s turn before firing starts. The later -33
			// turn completes 360 degrees each loop.
			iTween.RotateAdd(rotationItem,new Vector3(0,-327f,0),7f);
			yield return new WaitForSeconds(8.5f);
			isFiring = true;
			float minTime = fireSpeed*2;
			float maxTime = fireSpeed*10;
			if(minTime>1.0f)minTime = 1.0f;
			if(maxTime>3.0f)maxTime = 3.0f;
			float endTime = Random.Range(minTime,maxTime);
			yield return new WaitForSeconds(endTime);
			isFiring = false;
			yield return new WaitForSeconds(1.5f);
			iTween.RotateAdd(rotationItem,new Vector3(0,-33f,0),1f);
			yield return new WaitForSeconds(2.0f);
		}

	}

	void Fire(){
		Animation[] allAni  = transform.GetComponentsInChildren<Animation>();

		Animation activeAnimation = null;
		foreach(Animation a in allAni){
			// Uses the first active child Animation that holds a "Fire" clip; if there is none,
			// neither the clip nor the sound plays.
			if(a.gameObject.activeSelf && a["Fire"] != null){
				activeAnimation = a;
				break;
			}
		}

		if(activeAnimation!=null){
			// Rewinding to 0 restarts the clip even while an earlier shot is still playing.
			activeAnimation["Fire"].normalizedTime = 0;
			activeAnimation.Play("Fire");
			if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
				AudioSource.PlayClipAtPoint(fireSnd, Camera.main.transform.position);
			}
		}
	}

	//重新设定射击速度
	public void SetFireSpeed(float fireSpeed){
		this.fireSpeed = fireSpeed;
	}
}
