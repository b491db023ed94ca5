using UnityEngine;

public class ControlPlayer : MonoBehaviour {
	public float walkSpeed = 3f;
	public float runSpeed = 6f;
	// From this stick tilt on, the player runs.
	public float runTilt = 0.7f;
	public float fireInterval = 0.5f;
	public float fireRange = 100f;

	private ControlGame game;
	private MovementNetwork myMN;
	private Vector3 moveDir;
	private bool trigger;
	private bool triggerBefore;
	private float nextFire;

	public void Init(ControlGame game){
		this.game = game;
		myMN = GetComponent<MovementNetwork>();
	}

	// State 0 idle, 1 walk, 2 run, sent to the others by MovementNetwork.
	public void Move(Vector3 dir, float tilt){
		moveDir = dir;
		if(tilt <= 0){
			myMN.state = 0;
		}else if(tilt < runTilt){
			myMN.state = 1;
		}else{
			myMN.state = 2;
		}
	}

	public void Aim(float angle, float tilt){
		if(tilt <= 0){
			return;
		}
		if(GameManager.instance.FpsView){
			// First-person view turns by the stick each second, scaled by the pause menu's sensitivity.
			transform.rotation = transform.rotation * Quaternion.Euler(0, angle * GameManager.instance.sensitivy * Time.deltaTime, 0);
		}else{
			transform.rotation = Quaternion.Euler(0, angle, 0);
		}
	}

	public void SetTriggerState(bool pressed){
		trigger = pressed;
	}

	public void UpdateChara(){
		// The state sets the speed, the stick the direction (in first-person view, from where the player faces).
		float speed = (myMN.state == 2) ? runSpeed : walkSpeed;
		Vector3 dir = GameManager.instance.FpsView ? transform.rotation * moveDir.normalized : moveDir.normalized;
		transform.position += dir * speed * Time.deltaTime;

		if(myMN.hp){
			// A prop: the trigger's press changes the model, the action button explodes.
			if(trigger && !triggerBefore){
				myMN.ChangeForAll((myMN.morph.idMorph + 1) % myMN.morph.models.Length);
			}
			if(game.ctrl.GetZone(ControlGame.ZONE_ACTION).Pressed()){
				myMN.explode.Explode();
			}
		}else if(trigger && Time.time >= nextFire){
			nextFire = Time.time + fireInterval;
			Fire();
		}
		triggerBefore = trigger;
	}

	// A hit prop is hurt; a shot that hits no prop hurts the hunter.
	void Fire(){
		myMN.FireForAll();
		MovementNetwork target = null;
		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.forward, out hit, fireRange)){
			target = hit.collider.GetComponent<MovementNetwork>();
		}
		if(target != null && target.hp){
			target.CallOtherMe(1, PhotonNetwork.player.name, PhotonNetwork.player.ID);
		}else{
			myMN.CallOtherMe(1, PhotonNetwork.player.name, PhotonNetwork.player.ID);
		}
	}
}
