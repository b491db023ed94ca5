/*
 * Handles Photon matchmaking and the room lifecycle for the menus. ConnectionLobby connects, and
 * the lobby and failure callbacks switch panels. JoinRandomRoom looks for a room with the selected
 * map, view mode and game mode, and if none exists, one is created with the same properties. On
 * joining, the room's values overwrite the local game mode and view, and a map mismatch leaves the
 * room and reloads the level instead of requesting the player list. A disconnect clears the
 * player's slot and, in game state 3, rechecks who is alive.
 */
using UnityEngine;
using System.Collections;

public class MatchRandom : MonoBehaviour {
	
	public static MatchRandom instance;

	// Use this for initialization
	void Awake () {

		instance = this;
	}
	
	void Start () {
		
	}

	void Update () {
		
	}

	public void ConnectionLobby(){
		// The string is the game version, and Photon only matches clients connected with the same
		// one.
		PhotonNetwork.ConnectUsingSettings("0.15");
	}
	
	void OnJoinedLobby(){
		Debug.Log("Joined Lobby");
		GuiInteraction.instance.HSPanelConnectionMenu(false);
		GuiInteraction.instance.HSPanelMultiplayerMenu(true);
		GuiInteraction.instance.HSPanelMainMenu(false);

	}
	
	void OnConnectionFail(){
		Debug.Log("Fail aborted connection");
		GuiInteraction.instance.HSPanelConnectionMenu(true);
		GuiInteraction.instance.ConnectionStatus(false);
		GuiInteraction.instance.HSPanelMultiplayerMenu(false);
	}
	
	void OnFailedToConnectToPhoton(DisconnectCause cause){
		Debug.Log("Fail totally to connect");
		GuiInteraction.instance.HSPanelConnectionMenu(true);
		GuiInteraction.instance.ConnectionStatus(false);
		GuiInteraction.instance.HSPanelMultiplayerMenu(false);
	}

	public void JoinRandomRoom(){

		ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
		properties.Add("L", GuiInteraction.instance.mapSelected);
		properties.Add("View", GameManager.instance.FpsMode);
		properties.Add("Gm", GameManager.instance.gameMode);

		// 0 as the player-count filter lets a room of any size match.
		PhotonNetwork.JoinRandomRoom(properties, 0);
	}
	
	void OnPhotonRandomJoinFailed(){
		Debug.Log("Fail join random room");

		ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
		properties.Add("L", GuiInteraction.instance.mapSelected);
		properties.Add("View", GameManager.instance.FpsMode);
		properties.Add("Gm", GameManager.instance.gameMode);

		// Only these keys are exposed in the lobby, which is what lets JoinRandomRoom filter on
		// them.
		string[] propertiesInLobby = new string[]{"L", "View", "Gm"};
		// An empty name lets the server generate one, and the room is visible, open and capped at
		// 6, matching the six slots in NetworkRPC.
		PhotonNetwork.CreateRoom(string.Empty, true, true, 6, properties, propertiesInLobby);
	}

	void OnPhotonJoinRoomFailed(){
		Debug.Log("Fail to join or create a room");

		GuiInteraction.instance.GetRoomList(0);
		GuiInteraction.instance.HSPanelCustomGame(true);
		GuiInteraction.instance.HSPanelMultiplayerMenu(false);
	}

	void OnJoinedRoom(){

		Debug.Log("Room join");

		GuiInteraction.instance.HSPanelCreateGame(false);
		GuiInteraction.instance.HSPanelMultiplayerMenu(false);
		GuiInteraction.instance.HSPanelCustomGame(false);
		GuiInteraction.instance.HSPanelMultiplayerMenu(false);
		GuiInteraction.instance.HSPanelListReadyPlayer(true);

		//GM
		string gameMode = PhotonNetwork.room.customProperties["Gm"].ToString();
		// TryParse writes 0 into gameMode when the stored value is not an integer.
		int.TryParse(gameMode, out GameManager.instance.gameMode);

		//View
		if(PhotonNetwork.room.customProperties["View"].ToString() == "1"){
			GameManager.instance.FpsMode = 1;
			GuiInteraction.instance.t_PM_FPSView.value = true;
		}else if(PhotonNetwork.room.customProperties["View"].ToString() == "0"){
			GameManager.instance.FpsMode = 0;
			GuiInteraction.instance.t_PM_FPSView.value = false;
		}

		//MAP
		string idMap = PhotonNetwork.room.customProperties["L"].ToString();
		if(idMap != GuiInteraction.instance.mapSelected.ToString()){
			PhotonNetwork.LeaveRoom();
			GuiInteraction.instance.HSPanelCustomGame(false);
			GuiInteraction.instance.HSPanelListReadyPlayer(false);
			GameManager.instance.Reset();

			// The room's map becomes the local selection, so the level change loads that map.
			int.TryParse(idMap, out GuiInteraction.instance.mapSelected);
			LevelManager.instance.ChangeLevel(GuiInteraction.instance.mapSelected, 2);
			return;
		}

		// Only reached when the maps match; asks the master client for a slot.
		NetworkRPC.instance.GetPlayerList();
	}

	void OnPhotonPlayerDisconnected(PhotonPlayer player){
		Debug.Log("Player "+player.ID+" "+player.name +" disconnected ");

		NetworkRPC.instance.RemovePlayerLeft(player.ID);

		if(GameManager.instance.gameState == 3){

			GameManager.instance.RemovePlayerLeft();

			// Staggered recount: a second RemovePlayerLeft after 4 s, then an alive check 6 s
			// later, 10 s after the disconnect.
			StartCoroutine(WaitAndCheckAlive());
			Debug.Log("CheckWhoAlive");
		}
		
		GuiInteraction.instance.SetMessageInChat("[FF5555]"+player.name+" has left the game");
		GameManager.instance.CheckLastConnected();
	}

	private IEnumerator WaitAndCheckAlive(){
		yield return new WaitForSeconds(4f);
		GameManager.instance.RemovePlayerLeft();

		yield return new WaitForSeconds(6f);
		GameManager.instance.CheckWhoAlive();

	}

}
