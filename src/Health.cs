using UnityEngine;
using System;

/// <summary>
/// The hunter's health. Hurt is shared with the prop's HealthP.
/// </summary>
public class Health : MonoBehaviour {
	public int health = 100;
	// A missed shot hurts the hunter who fired it.
	public int missDamage = 5;
	public int explosionDamage = 50;

	private PhotonView myPV;

	void Start () {
		myPV = GetComponent<PhotonView>();
		GameManager.instance.AddNewPlayer(gameObject, 2);
		if(myPV.isMine){
			GuiInteraction.instance.ChangeMyHealth(health);
		}
	}

	// Run on every client by MovementNetwork.DoDamageHp.
	public void ReceiveHit(){
		health = Hurt(gameObject, myPV, health, missDamage, 0);
	}

	public void DamageFromExplosion(string attacker, int idAttacker){
		myPV.RPC("ExplosionHit", PhotonTargets.All, attacker, idAttacker);
	}

	[RPC]
	void ExplosionHit(string attacker, int idAttacker){
		health = Hurt(gameObject, myPV, health, explosionDamage, idAttacker);
	}

	public void DestroyMe(){
		PhotonNetwork.Destroy(gameObject);
	}

	/// <summary>
	/// Takes damage off health and returns what is left. The first time it reaches 0 or below, every
	/// client marks the death; the owner also sets Vie and Death, credits the kill to the attacker,
	/// spectates and destroys the player.
	/// </summary>
	public static int Hurt(GameObject go, PhotonView pv, int health, int damage, int idAttacker){
		if(health <= 0){
			return health;
		}
		health -= damage;
		if(pv.isMine){
			GuiInteraction.instance.ChangeMyHealth(health);
		}
		if(health <= 0){
			GameManager.instance.SetDeath(go);
			if(pv.isMine){
				ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
				properties.Add("Vie", 0);
				properties.Add("Death", Convert.ToInt32(PhotonNetwork.player.customProperties["Death"]) + 1);
				PhotonNetwork.player.SetCustomProperties(properties);

				foreach(PhotonPlayer p in PhotonNetwork.playerList){
					if(p.ID == idAttacker){
						ExitGames.Client.Photon.Hashtable kill = new ExitGames.Client.Photon.Hashtable();
						kill.Add("Kill", Convert.ToInt32(p.customProperties["Kill"]) + 1);
						p.SetCustomProperties(kill);
					}
				}

				GameManager.instance.Spectate(go);
				PhotonNetwork.Destroy(go);
			}
		}
		return health;
	}
}
