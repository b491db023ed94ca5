/*
 * Orbits a spectator camera around a target player. A zoom value clamped to 0..1 is eased over
 * time and then interpolated between close and far settings for pitch, distance and field of view.
 * With no player set, the camera is left where it is. ResetPosCam puts the camera back to a
 * per-map start pose recorded in Start.
 */
using UnityEngine;

public class CamSpect : MonoBehaviour {
	public static CamSpect instance;
	public Transform player;
	public Camera cam;
	
	public float camOrbitalAngle;
	float camFov;
	float camDist, camBank;
	public float zoomFactorPerCm = 0.3f;
	float camZoomForDisplay;
	public float camSmoothingTime = 0.2f;
	float camZoomVel;
	public float camZoom = 0.5f;
	public float camFarBank = 60;
	public float camCloseBank = 25;
	public float camFarFov = 60;
	public float camCloseFov = 50;
	public float camFarDist = 10;
	public float camCloseDist = 4;
	Vector3 posInitCam= new Vector3();
	public Vector3 posInitCam2 = new Vector3();
	public Vector3 posInitCam3 = new Vector3();

	Quaternion rotInitCam=new Quaternion();
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
		posInitCam = cam.transform.position;
		rotInitCam = cam.transform.rotation;
		// The map 1 and map 2 start points keep the scene's starting camera height but use fixed X
		// and Z, overwriting any inspector values.
		posInitCam2 = new Vector3 (237, cam.transform.position.y, 85);
		posInitCam3 = new Vector3 (212, cam.transform.position.y, 216);
	}
	
	// Update is called once per frame
	void Update () {
		if (player != null) {		
			camZoom = Mathf.Clamp01 (camZoom);

			// SmoothDamp eases the displayed zoom toward camZoom over roughly camSmoothingTime
			// seconds, so zoom changes glide.
			camZoomForDisplay = Mathf.SmoothDamp (camZoomForDisplay, camZoom, ref camZoomVel, camSmoothingTime);
			
			PlaceCamera ();
		}
	}
	
	void PlaceCamera () {
		camZoom = Mathf.Clamp01 (camZoom);
				
		// With the defaults, zoom 0 gives pitch 25, distance 4 and FOV 50, and zoom 0.5 gives
		// 42.5, 7 and 55.
		camBank = Mathf.Lerp (camCloseBank, camFarBank, camZoomForDisplay);
		camDist = Mathf.Lerp (camCloseDist, camFarDist, camZoomForDisplay);
		camFov = Mathf.Lerp (camCloseFov, camFarFov, camZoomForDisplay);
		
		if (cam != null) {
			Quaternion rotation = Quaternion.Euler (camBank, camOrbitalAngle, 0);
			cam.transform.rotation = rotation;
			// Backing off camDist along the rotation from a point 1.5 above the player leaves the
			// camera facing that point.
			cam.transform.position = player.position + new Vector3(0, 1.5f, 0) + rotation * new Vector3(0, 0, -camDist);
			cam.fieldOfView = camFov;
		}
	}
	public void ResetPosCam(){
		// A map outside 0 to 2 leaves the camera unchanged; all three maps reuse the start
		// rotation.
		if(GameManager.instance.map == 0){
		cam.transform.position = posInitCam;
		cam.transform.rotation = rotInitCam;
		}else if(GameManager.instance.map ==1){
			cam.transform.position = posInitCam2;
			cam.transform.rotation = rotInitCam;
		}else if(GameManager.instance.map ==2){
			cam.transform.position = posInitCam3;
			cam.transform.rotation = rotInitCam;
		}
	}
}
