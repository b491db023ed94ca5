/*
 * Synchronises a networked player. The owner streams position, rotation and morph state, and
 * remote copies ease toward the last received values, starting two seconds after spawn. The owner
 * also starts the obstruction check once and respawns itself after falling to -70 or below. Each
 * ForAll method sends an RPC to every client, the sender included, so damage, morphs, firing and
 * explosions play out the same everywhere.
 */
using UnityEngine;
using System.Collections;

public class MovementNetwork : MonoBehaviour {

	//Health script
	public Health h;
	public HealthP hp;

	//Player position and rotation
	public Vector3 correctPlayerPos;
	private Quaternion correctPlayerRot;

	//cache transform
	private Transform myTransfo;

	//Cache photon view
	private PhotonView myPV;

	//check if we init the obstruction check once
	private bool init;

	//morph script
	public Morph morph;
	
	//Morph State
	public int state;
	
	//script for calling animation for others
	public AnimSoundNetwork myASN;

	private bool allowMove;

	//our head
	public Transform head;

	//explode script
	public ExplodeMe explode;
	private Quaternion rotInfo = new Quaternion();
	// Use this for initialization
	void Start () {
		
		myTransfo = transform;
		
		myPV = GetComponent<PhotonView>();

		StartCoroutine(ChangeState());

	}

	private IEnumerator ChangeState(){

		yield return new WaitForSeconds(2f);

		allowMove = true;

	}
	
	// Update is called once per frame
	void Update () {
	
		if(!myPV.isMine){

			if(allowMove){

				// A factor of deltaTime*5 closes about 8% of the gap per frame at 60 fps, so
				// remote players glide toward their position instead of snapping.
				myTransfo.position = Vector3.Lerp(myTransfo.position, correctPlayerPos, Time.deltaTime * 5);
				myTransfo.rotation = Quaternion.Lerp(myTransfo.rotation, correctPlayerRot, Time.deltaTime * 5);
			}
		}else{
			if(!init){
				init = true;
				CheckObstruction.instance.playerTrans = transform;
				CheckObstruction.instance.StartCheckViewObstacle();
			}
			
			if(myTransfo.position.y <= -70f){
				IFallReplaceMe();
			}
		}

	}


	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){

		// The reading side must take values in the same order they are written: position,
		// rotation, then state.
		if (stream.isWriting)
		{
			//write data for other
			
			stream.SendNext(myTransfo.position);
			stream.SendNext(myTransfo.rotation);
			stream.SendNext(state);
			
		}else{
			//read data from other
			
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();
			
			state = (int)stream.ReceiveNext();
			
		}
		
	}

	public void CallOtherMe(int id, string attacker, int idAttacker){
		// Only id 1 leads to a network call.
		if(id == 1){
			myPV.RPC("DoDamageHp", PhotonTargets.All, attacker, idAttacker);
		}else if(id == 2){
		}
	}

	[RPC]
	public void DoDamageHp(string attacker, int idAttacker){

		// Uses HealthP with the attacker details when it is assigned, otherwise the plain Health
		// hit.
		if(hp){
			hp.ReceiveHit(attacker, idAttacker);
		}else{
			h.ReceiveHit();
		}
	}

	public void ChangeForAll(int id){
		myPV.RPC("ChangeMorphFromOwner", PhotonTargets.All, id);
	}

	[RPC]
	public void ChangeMorphFromOwner(int id){
		morph.MorphMe(id);
		morph.ChangeFromOwner();
	}

	public void FireForAll(){
		myPV.RPC("FireFromOwner", PhotonTargets.All);
	}

	[RPC]
	private void FireFromOwner(){
		
		myASN.FireAnim();
	}

	public void IFallReplaceMe(){
		// Only the owner moves itself; the new position then reaches the others through the
		// stream.
		if(myPV.isMine){
			transform.position = Team.instance.GetPosSpawn();
			Debug.Log("Player replaced");
		}
	}


	public void ExplodeForAll(){
		myPV.RPC("ExplodeFromOwner", PhotonTargets.All);
	}
	
	[RPC]
	public void ExplodeFromOwner(){
		explode.ExplodeFromOwner();
	}



}
