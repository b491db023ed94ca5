/*
 * Swaps the renderer between a transparent material and the one captured in Start, letting
 * obstacles be seen through.
 */
using UnityEngine;

public class ObstacleView : MonoBehaviour {
	public Material transparentM;
	private Material originalM;
	// Use this for initialization
	void Start () {
		originalM = transform.renderer.material;
	}

	public void SetTransparent(){
		transform.renderer.material = transparentM;
	}
	public void ReturnToNormal(){
		transform.renderer.material = originalM;
	}
}
