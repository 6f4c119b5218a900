using UnityEngine;

public class WeaponDetialLogic: MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	//点击回退到上级
	public void OnBack(){
		LevelController.GetInstance ().backLastLevel ();
	}


}
