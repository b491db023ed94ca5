/*
 * Mirrors a networked character's movement state onto its animation each frame, through either the
 * legacy Animation component or an Animator as chosen by oldanim. Update copies the state from
 * MovementNetwork, and FireAnim reuses that cached state to restore the locomotion clip before
 * adding the shot.
 */
using UnityEngine;

public class AnimSoundNetwork : MonoBehaviour {
	public int idState=0;

	public PhotonView myPV;
	public MovementNetwork myMN;
	public bool oldanim = false;
	public Animator animator;
	public Animation animation;
	public string anim_idle;
	public string anim_Fire;
	public string anim_walk;
	public string anim_run;

	public Weapon w;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Per the branches, state 0 is idle, 1 walk and 2 run; any other value leaves the
		// animation as it was.
		idState = myMN.state;
		if (oldanim == true) {
						if (idState == 0) {
								animation.Play (anim_idle);
								animation.Stop (anim_run);
						} else if (idState == 1) {
								animation.Stop (anim_idle);
								animation.Play (anim_walk);
				
						} else if (idState == 2) {
								animation.Stop (anim_idle);
				
								animation.Play (anim_run);
						}
				} else {
						if (idState == 0) {
								// The Animator path maps the three states to the Speed parameter
								// 0, 0.5 and 1.5.
								animator.SetFloat ("Speed", 0.0f);
						} else if (idState == 1) {
								animator.SetFloat ("Speed", 0.5f);
						} else if (idState == 2) {
								animator.SetFloat ("Speed", 1.5f);
						}

				}
		}

	public void FireAnim(){

		if (oldanim == true) {
						if (idState == 0) {
								animation.Play (anim_idle);
								animation.Stop (anim_run);
						} else if (idState == 1) {
								animation.Stop (anim_idle);
								animation.Play (anim_walk);
				
						} else if (idState == 2) {
								animation.Stop (anim_idle);
				
								animation.Play (anim_run);
						}
						// On layer 1 at weight 0.4, the fire clip blends over the walk or run clip
						// instead of replacing it.
						animation [anim_Fire].layer = 1;
						animation.Play (anim_Fire);
						animation [anim_Fire].weight = 0.4f;
						w.FireEffect ();
				} else {
			// The Animator path plays only the weapon effect and no fire clip.
			w.FireEffect();
				}


	}
}
