using UnityEngine;

public class CamShowWeapon : MonoBehaviour {
	public static CamShowWeapon instance;
	public GameObject weapon;
	public ParticleSystem partE1;
	public ParticleSystem partE2;
	// Use this for initialization
	void Awake () {
		// Set in Awake so other scripts can reach the instance from their Start.
		instance = this;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowHideWeapon(bool show){
		weapon.SetActive (show);
	}
	public void FireEffect(){
		// Each call emits one particle from each system, once per shot.
		partE1.Emit(1);
		partE2.Emit(1);

	}
}
