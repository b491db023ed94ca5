/*
 * Keeps the screen awake. When the app is paused while in a room, it disconnects, resets the game
 * and starts reconnecting to the lobby.
 */
using UnityEngine;

public class MobileDetection : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnApplicationPause(bool pause){

		if(pause){

			if(PhotonNetwork.room != null){
				PhotonNetwork.Disconnect();
				GameManager.instance.Reset();
				Debug.LogError("leave room"+ pause + "OnPause");
				MatchRandom.instance.ConnectionLobby();
			}else{Debug.Log("test pause");}
		}
	}
}
