/*
 * Drives a player character from on-screen touch sticks and keeps the camera following it. Each
 * frame, Update turns the walk stick into movement and the fire stick into trigger and aim, steps
 * the character, then places the camera at the player's position plus the offset set by
 * ControlGameInit, so that method must run first. While a popup box is shown, Escape ends it, and
 * once it completes it is hidden and the controller is re-enabled. OnGUI draws the controller
 * before the popup, so the popup sits on top.
 */
using UnityEngine;

public class ControlGame : MonoBehaviour
{
	//joystick
	public const int STICK_WALK = 0;
	public const int STICK_FIRE = 1;
	public const int ZONE_SCREEN = 0;
	public const int ZONE_ACTION = 2;

	//dll static
	public static ControlGame instance;

	//dll instance stuff
	public TouchController ctrl;
	public ControlPlayer player;
	public Camera cam;
	public GUISkin guiSkin;
	public PopupBoxCS popupBox;
	private Vector3 camOfs;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	public void ControlGameInit(){
		player.Init(this);

		if (cam != null && player != null) {
			// Captures the scene's starting camera-to-player distance, so the follow in Update
			// keeps that framing.
			camOfs = cam.transform.position - player.transform.position;
			Debug.Log ("Set cam offset");
		}
		else {
			// Fallback framing is 5 units above and 5 behind the player.
			camOfs = new Vector3 (0, 5, -5);
		}

	}


	// Update is called once per frame
	void Update ()
	{
		
		if (popupBox != null && popupBox.IsVisible ()) {
			
			if (Input.GetKeyUp(KeyCode.Escape)) {
				popupBox.End ();   //Force close popup box
			}
			
			if (popupBox.IsComplete ()) {
				popupBox.Hide ();
				ctrl.EnableController ();    //Controller can now be used again
			}
		}
		
		//Handle the input from the touch zones and sticks and control the character accordingly
		if (ctrl) {
			TouchStick stick = ctrl.GetStick (STICK_WALK);
			TouchStick aimStick = ctrl.GetStick (STICK_FIRE);
			TouchZone zone = ctrl.GetZone (ZONE_ACTION);
			
			if (stick.Pressed ()) {
				//Movement
				player.Move (stick.GetVec3d(true, 0.0f), stick.GetTilt ());
			}
			else if (player != null) {
				// A zero vector and zero tilt stop the character once the walk stick is released.
				player.Move (Vector3.zero, 0);
			}
			
			//Shooting
			if (aimStick.Pressed ()) {
				player.SetTriggerState (true);
				player.Aim (aimStick.GetAngle (), aimStick.GetTilt ());
			}
			else if (player != null) {
				player.SetTriggerState (false);
				player.Aim (0.0f, 0.0f);
			}
		}
		
		if (player != null) {
			player.UpdateChara ();
		}
		
		if (cam != null) {
			Transform camT = cam.transform;
			if (player != null)
				camT.position = player.transform.position + camOfs;
		}
	}

	void OnGUI(){
		if (ctrl != null) {

			ctrl.DrawControllerGUI ();
		}
		
		if (popupBox != null) {
			popupBox.DrawGUI ();
		}
	}

}
