using UnityEngine;

public class Weapon : MonoBehaviour {
	public ParticleSystem muzzle;

	public void FireEffect(){
		muzzle.Play();
		// The local player in first-person view also sees the weapon held by the camera fire.
		if(GetComponent<PhotonView>().isMine && GameManager.instance.FpsView){
			CamShowWeapon.instance.FireEffect();
		}
	}
}
