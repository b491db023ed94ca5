/*
 * Activates this object's children one per frame and reports the percentage to the loading panel.
 * When all are active it sets the map to 0 and swaps the loading panel for the main menu.
 */
using UnityEngine;
using System.Collections;

public class LoadDecorsProgressely : MonoBehaviour {

	private Transform myTrans;
	private int pourcent;

	// Use this for initialization
	void Start () {
		myTrans = transform;
		StartCoroutine(progresslyLoadGo());
	}


	private IEnumerator progresslyLoadGo(){

		Debug.Log(myTrans.childCount);
		int p = 0;


		for(int i = 0; i < myTrans.childCount; i++){

			myTrans.GetChild(i).gameObject.SetActive(true);

			yield return 0;

			// Computed from i after activation, so the last child reports (n-1)*100/n, for example
			// 90 with ten children, and only changed values are sent.
			p =  (i * 100) / myTrans.childCount;

			if(p != pourcent){
				pourcent = p;
				GuiInteraction.instance.SetLoadingStatus(pourcent);
			}

		}

		GameManager.instance.map = 0;

		GuiInteraction.instance.HSPanelLoading(false);
		GuiInteraction.instance.HSPanelMainMenu(true);

		yield return 0;

	}


	// Update is called once per frame
	void Update () {
	
	}
}
