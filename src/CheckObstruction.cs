/*
 * Every half second, casts a ray from the main camera toward the player. If the first hit carries
 * an ObstacleView, that obstacle is made transparent and any previous one is restored. Otherwise
 * the previous one is restored. The loop only starts when StartCheckViewObstacle is called.
 */
using UnityEngine;
using System.Collections;

public class CheckObstruction : MonoBehaviour {
	public static CheckObstruction instance;
	public  Transform playerTrans;
	public ObstacleView last_Ov;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
	
	}
	public void StartCheckViewObstacle(){
		// Each call starts another independent loop.
		StartCoroutine(DetectObstacleInView());
		
	}
	
	IEnumerator DetectObstacleInView(){
		while (true) {
						yield return new WaitForSeconds (0.5f);
			if(playerTrans != null){
						Vector3 direction = (playerTrans.position - Camera.main.transform.position).normalized;
						RaycastHit hit;
						// When the ray hits nothing within 300 units, last_Ov keeps its current
						// material.
						if (Physics.Raycast (Camera.main.transform.position, direction, out hit, 300f)) {
								ObstacleView myOV = hit.collider.gameObject.GetComponent<ObstacleView> ();
								if (myOV) {
					Debug.Log("Call set to transparent");
										myOV.SetTransparent ();
										// The previous obstacle is restored only when it differs,
										// so the same obstacle stays transparent.
										if (last_Ov && last_Ov != myOV) {
												last_Ov.ReturnToNormal ();
										}
										last_Ov = myOV;
								} else {
										if (last_Ov) {
						Debug.Log("Call return to normal");
												last_Ov.ReturnToNormal ();
												last_Ov = null;
										}
								}
						}
				}
		}
	}
}
