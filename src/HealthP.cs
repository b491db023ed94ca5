using UnityEngine;

public class HealthP : MonoBehaviour {
	public int health = 100;
	public int shotDamage = 25;

	private PhotonView myPV;

	void Start () {
		myPV = GetComponent<PhotonView>();
		GameManager.instance.AddNewPlayer(gameObject, 1);
		if(myPV.isMine){
			GuiInteraction.instance.ChangeMyHealth(health);
		}
	}

	// A hunter's hit, run on every client by MovementNetwork.DoDamageHp.
	public void ReceiveHit(string attacker, int idAttacker){
		health = Health.Hurt(gameObject, myPV, health, shotDamage, idAttacker);
	}

	// The exploding prop loses all its health on every client.
	public void DamageExplosion(){
		myPV.RPC("ExplodedHit", PhotonTargets.All);
	}

	[RPC]
	void ExplodedHit(){
		health = Health.Hurt(gameObject, myPV, health, health, 0);
	}

	public void DestroyMe(){
		PhotonNetwork.Destroy(gameObject);
	}
}
