/*
 * Explode broadcasts through MovementNetwork and, on the owning client only, damages every Health
 * within radius 7, crediting the local player. ExplodeFromOwner spawns the explosion effect and
 * damages the object's own HealthP on its owner.
 */
using UnityEngine;

public class ExplodeMe : MonoBehaviour {
	public MovementNetwork myMN;
	public HealthP hP;
	public PhotonView myPV;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Explode(){
		Debug.Log ("Explode");
		myMN.ExplodeForAll ();
		if (myPV.isMine) {
						// Each collider in range is checked separately.
						Collider[] collidersInRange = Physics.OverlapSphere (transform.position, 7);
						
						foreach (Collider c in collidersInRange) {
								Health hpTarget = c.GetComponent<Health> ();
								if (hpTarget != null) {
					hpTarget.DamageFromExplosion(PhotonNetwork.player.name,PhotonNetwork.player.ID);
								}
						}
				}
	}
	public void ExplodeFromOwner(){
		Debug.Log ("ExplodeFromOwner");
		GameManager.instance.CreateExplosionAtMe (transform.position);
		if (myPV.isMine) {
			hP.DamageExplosion ();
		}
	}

}
