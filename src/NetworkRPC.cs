/*
 * Keeps the pre-game lobby in sync over Photon through six slots of player IDs, names and ready
 * flags, edited by the master client. A joining client asks the master for a slot, and the master
 * fills the first free one and broadcasts all three arrays. Ready requests take the same route,
 * and once every connected player is ready, the master closes the room and tells everyone to
 * start. The class also counts rounds, relays chat, and runs a kick vote that warns unready
 * players and removes them after a countdown.
 */
using UnityEngine;
using System.Collections;

public class NetworkRPC : MonoBehaviour {

	public static NetworkRPC instance;

    public PhotonView myPV;

	private bool gameStarted;

	public int[] sna = new int[6];
	public string[] snaUsername = new string[6];
	public bool readyState;
	public bool[] snaReady = new bool[6];

	public int takeSlot;
	/// <summary>
	/// Sentinel for an empty slot in sna; Reset and RemovePlayerLeft write it back.
	/// </summary>
	public int resetIDNull = -9999;

	private int roundAmount;

	private int amountWantKick;
	private bool askKick;

	public bool testMaster;
    // Use this for initialization

	void Awake(){
		instance = this;
	}

    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
		if(testMaster){
			testMaster = false;
			Debug.Log("MASTER "+PhotonNetwork.masterClient.name);
			PhotonNetwork.SetMasterClient(PhotonNetwork.player);
			Debug.Log("MASTER "+PhotonNetwork.masterClient.name);
		}
    }

	public void Reset(){

		// Stopped by name to match StartCoroutine("WaitAndKick"), so a pending kick countdown is
		// cancelled.
		StopCoroutine("WaitAndKick");

		for(int i = 0; i < sna.Length; i++){
			sna[i] = resetIDNull;
			snaUsername[i] = string.Empty;
			snaReady[i] = false;
		}

		takeSlot = 0;
		readyState = false;
		gameStarted = false;
		roundAmount = 0;
		ResetAmountKick();

	}

	public void ResetAmountKick(){
		amountWantKick = 0;
		askKick = false;
	}

	public void GetPlayerList(){
		myPV.RPC("AskPlayerList", PhotonTargets.MasterClient);
		Debug.Log("Get player list");
	}



	[RPC]
	private void AskPlayerList(PhotonMessageInfo info){
		Debug.Log("AskPlayer1");
		for(int i = 0; i < sna.Length; i++){
			// The first free slot wins; if all six are taken, the sender gets no slot but the list
			// is still broadcast.
			if(sna[i] == resetIDNull){
				sna[i] = info.sender.ID;
				snaUsername[i] = info.sender.name;
				break;
			}
		}
		Debug.Log("Ask player list2");
		// Every client, the master included, then holds the master's copy of all three arrays.
		myPV.RPC("SendPlayerList", PhotonTargets.All, sna, snaUsername, snaReady);
	}

	[RPC]
	private void SendPlayerList(int[] idList, string[] usernameList ,bool[] readyList){
		sna = idList;
		snaUsername = usernameList;
		snaReady = readyList;
		GuiInteraction.instance.ShowPlayerListAndReady();
		GuiInteraction.instance.ReadyStateFromOtherPlayer();
		Debug.Log("send player list");
	}


	public void CallMasterChangeMyState(){
		// The team is chosen locally from this player's slot index before asking to become ready;
		// a player missing from the list gets slot 0.
		CheckTeam();
		myPV.RPC("AskMasterForChangeMyReadyState", PhotonTargets.MasterClient);
	}

	[RPC]
	private void AskMasterForChangeMyReadyState(PhotonMessageInfo info){
		for(int i = 0; i < sna.Length; i++){
			if(sna[i] == info.sender.ID){
				snaReady[i] = true;
				break;
			}
		}

		// The whole ready array is broadcast, and each receiver runs CheckReady, which only acts
		// on the master.
		myPV.RPC("SendPlayerReadyList", PhotonTargets.All, snaReady);
	}

	[RPC]
	private void SendPlayerReadyList(bool[] readyList){
	
		snaReady = readyList;
		GuiInteraction.instance.ReadyStateFromOtherPlayer();
		
		CheckReady();
	}

	public void RemovePlayerLeft(int id){
		for(int i = 0; i < sna.Length; i++){
			if(sna[i] == id){
				sna[i] = resetIDNull;
				snaUsername[i] = string.Empty;
				GuiInteraction.instance.ResetLabelUsernameReady(i);
				snaReady[i] = false;
				break;
			}
		}

		//patch to fixe
		ResetAmountKick();
	}

	private void CheckReady(){
		if(PhotonNetwork.isMasterClient){
			int stateReady = 0;
			for(int i = 0; i < snaReady.Length; i++){
				if(snaReady[i])
					stateReady++;
			}

			// Counts ready slots against everyone connected; for example, with 4 players and 3
			// ready flags, nothing starts until the fourth arrives.
			if(stateReady == PhotonNetwork.playerList.Length){
				//game start
				StartTheGame();
			}
		}
	}

	private void StartTheGame(){

		// gameStarted blocks a second start from a later ready broadcast or the post-kick recheck.
		if(!gameStarted){

			StopCoroutine("CheckReadyAfterKick");

			gameStarted = true;

			// Hiding and closing the room keeps it out of random matchmaking and stops new joins
			// once play begins.
			PhotonNetwork.room.visible = false;
			PhotonNetwork.room.open = false;


			myPV.RPC("GameStart", PhotonTargets.All);
		}

	}

	[RPC]
	private void GameStart(){
		gameStarted = true;

		GuiInteraction.instance.HSPanelListReadyPlayer(false);
		GuiInteraction.instance.HSPanelIGMenu(true);

		GuiInteraction.instance.ClearChat();


		Team.instance.SpawnPlayer();
	}

	private void CheckTeam(){

		int checkID = 0;

		for(int i = 0; i < sna.Length; i++){
			if(sna[i] ==  PhotonNetwork.player.ID){
				checkID = i;
				break;
			}
		}


		Team.instance.SetTeam(checkID);
	}

	public void ChangeTeamForEveryone(int winTeam){
		myPV.RPC("ChangeTeam", PhotonTargets.All, winTeam);
	}

	[RPC]
	private void ChangeTeam(int winTeam){

		GuiInteraction.instance.SetMessageWin(winTeam);

		// Each client counts rounds locally: the 4th result shows the last-round message, and the
		// 5th resets the game instead of respawning.
		roundAmount++;

		if(roundAmount == 4){
			GuiInteraction.instance.ShowMessageLastRound(true);
		}

		if(roundAmount < 5){
			StartCoroutine(WaitAndSpawnNewPlayer());
		}else{
			GameManager.instance.Reset();
		}


	}

	private IEnumerator WaitAndSpawnNewPlayer(){
		// Teams change and players respawn 3 seconds after the result.
		yield return new WaitForSeconds(3f);
		Team.instance.ChangeTeam();
	}
	
	public void CallSendMessageChat(string message){
		myPV.RPC("SendMessageChatToAll", PhotonTargets.All, message);
	}
	
	[RPC]
	private void SendMessageChatToAll(string message){
		GuiInteraction.instance.SetMessageInChat(message);
	}

	public void CallSendMessageRoomChat(string message){
		myPV.RPC("SendMessageRoomChatToAll", PhotonTargets.All, message);
	}
	
	[RPC]
	private void SendMessageRoomChatToAll(string message){
		GuiInteraction.instance.SetMessageInRoomChat(message);
	}

	public void CallAskKick(){
		// askKick stops one player voting twice until ResetAmountKick clears it, which also
		// happens whenever a player leaves.
		if(!askKick){
			askKick = true;
			myPV.RPC("AskKick", PhotonTargets.All);
			
			CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name+" Want to Kick AFK");
		}else{
			GuiInteraction.instance.SetMessageInRoomChat("Wait for other players to press kick button");
		}
	}

	[RPC]
	private void AskKick(){

		amountWantKick++;

		// Each client counts votes itself; the third vote makes the master send KickMe once, and
		// further votes do nothing.
		if(amountWantKick > 2){
			if(PhotonNetwork.isMasterClient && amountWantKick == 3){
				myPV.RPC("KickMe", PhotonTargets.All);
			}
		}else{
			// For example, after the first vote need is 2, and after the second it is 1.
			int need = 3-amountWantKick;
			GuiInteraction.instance.SetMessageInRoomChat("Require "+need+ " more player click on the button for kick afk");
		}
	}

	private IEnumerator CheckReadyAfterKick(){
		yield return new WaitForSeconds(12f);
		CheckReady();
	}

	[RPC]
	private void KickMe(){
		GuiInteraction.instance.SetMessageInRoomChat("[FF5555]You have 10 seconds for click on ready or you will be kicked");
		// The master rechecks readiness after 12 s, once the countdown below has ended, so the
		// remaining players can start.
		StartCoroutine("CheckReadyAfterKick");

		// Only a client that is not ready locally runs the countdown against itself.
		if(!readyState)
			StartCoroutine("WaitAndKick");
	}


	private IEnumerator WaitAndKick(){

		// Keeps the "is now ready" announcement to at most one.
		bool changedstate = false;

		//1
		CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name + " you have 10 seconds before kick. Click ready!");
		// The waits are 5, 2, 1, 1 and 1 seconds, 10 in all, with readiness checked between each.
		yield return new WaitForSeconds(5f);
		
		if(!readyState){
			
			//2
			CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name + " you have 5 seconds before kick. Click ready!");
			
		}else{if(!changedstate){CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name + " is now ready "); changedstate = true;}}
		
		yield return new WaitForSeconds(2f);
		
		//3 2
		if(!readyState){
			
			CallSendMessageRoomChat("[FF5555]" + PhotonNetwork.player.name + " you have 3 seconds before kick. Click ready!");
			
		}else{if(!changedstate){CallSendMessageRoomChat("[FF5555]" + PhotonNetwork.player.name + " is now ready "); changedstate = true;}}
		
		yield return new WaitForSeconds(1f);
		
		if(!readyState){
			
			//4 1
			CallSendMessageRoomChat("[FF5555]" + PhotonNetwork.player.name + " you have 2 seconds before kick. Click ready!");
			
		}else{if(!changedstate){CallSendMessageRoomChat("[FF5555]" + PhotonNetwork.player.name + " is now ready "); changedstate = true;}}
		

		
		yield return new WaitForSeconds(1f);
		
		if(!readyState){
			
			
			//5
			CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name + " you have 1 seconds before kick. Click ready!");
			
		}else{if(!changedstate){CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name +" is now ready "); changedstate = true;}}
		
		yield return new WaitForSeconds(1f);

		if(!readyState){
			
			
			//KICK
			CallSendMessageRoomChat("[FF5555]"+ PhotonNetwork.player.name + " bye bye ");
			// Only this client leaves; the others learn of it through their player-disconnected
			// callback.
			PhotonNetwork.LeaveRoom();
			GameManager.instance.Reset();
			
		}

		
	}

}
