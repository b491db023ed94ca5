/*
 * Runs the menus and in-game interface of a networked game. Awake publishes the single instance,
 * Start wires each NGUI button to a handler, and the HS methods switch panels on or off while
 * setting GameManager.instance.gameState. The menu path runs from the main menu through
 * connection, multiplayer choice, game mode and map. It ends either in a level change through
 * LevelManager or in a custom room list built from Photon's lobby. Other scripts push game events
 * in through the public methods, such as health, timer, win text, chat lines and the ready list
 * read from NetworkRPC arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuiInteraction : MonoBehaviour {

	
	/// <summary>
	/// Set in Awake, so other components can reach this object through the static field from their
	/// own Start or later.
	/// </summary>
	public static GuiInteraction instance;
	//=========== Panel
	public GameObject panelLoading;
	
	public GameObject panelMainMenu;
	public GameObject panelSettingsMenu;
	public GameObject panelCreditMenu;
	public GameObject panelConnectionMenu;
	public GameObject panelMultiplayerMenu;
	public GameObject panelLoadingLevel;
	public GameObject panelCustomGame;
	public GameObject panelCreateGame;
	public GameObject panelGamemodeSelectionMenu;
	public GameObject panelMapSelectionMenu;
	public GameObject panelPlayerReady;
	public GameObject panelIGMenu;
	public GameObject panelIGMStats;
	public GameObject panelHideScren;
	public GameObject panelPauseMenu;
	
	//============ Button
	public GameObject b_MM_Multiplayer;
	public GameObject b_MM_Settings;
	public GameObject b_MM_Quit;
	
	public GameObject b_SM_Credit;
	public GameObject b_SM_Back;
	
	public GameObject b_CtM_Back;
	
	public GameObject b_CM_Back;
	
	public GameObject b_MUM_Matchmaking;
	public GameObject b_MUM_CustomGame;
	public GameObject b_MUM_ReturnToMainMenu;
	
	public GameObject b_CGR_Refresh;
	public GameObject b_CGR_Next;
	public GameObject b_CGR_Previous;
	public GameObject b_CGR_BackToMUM;
	public GameObject b_CGR_JoinCustomGame;
	public GameObject b_CGR_CreateCustomGame;
	public GameObject b_CGR_JoinCustonRoom1;
	public GameObject b_CGR_JoinCustonRoom2;
	public GameObject b_CGR_JoinCustonRoom3;
	public GameObject b_CGR_JoinCustonRoom4;
	public GameObject b_CGR_JoinCustonRoom5;
	
	public GameObject b_CGM_CreateGame;
	public GameObject b_CGM_BackToCGR;
	
	public GameObject b_GS_Next;
	public GameObject b_GS_Back;
	public GameObject b_GS_NextGamemode;
	public GameObject b_GS_PreviousGamemode;
	
	public GameObject b_MS_Play;
	public GameObject b_MS_Back;
	public GameObject b_MS_NextMap;
	public GameObject b_MS_PreviousMap;
	
	public GameObject b_RM_Ready;
	public GameObject b_RM_Menu;
	public GameObject b_RM_KickAfk;
	
	public GameObject b_IGM_Pause;
	public GameObject b_IGM_Spectate;
	public GameObject b_IGM_Stats;
	
	public GameObject b_PM_ReturnToMM;
	public GameObject b_PM_Back;
	//============ Input
	public UIInput in_MM_Username;
	public UIInput in_CGR_RoomPrivateName;
	public UIInput in_CGM_CreateNewRoomName;

	public UIInput in_IGM_Chat;
	public UILabel in_IGM_ChatLabel;
	public UIInput in_LP_RoomChat;
	public UILabel in_LP_RoomChatLabel;
	
	//=========== Toggle
	public UIToggle t_CGM_toggle;
	public UIToggle t_PM_FPSView;
	//======== Slider
	public UISlider sliderSensitivity;
	
	//=============== Text
	
	public UILabel labelLoadingInitPourcent;
	public UILabel labelMUMAmountPlayer;
	public UILabel labelGSMode;
	public UILabel labelMSMSCButtonNextOrPlay;
	public UILabel labelCMConnection;
	public UILabel labelLoadingLevelPourcent;
	
	public UILabel labelIGMHealth;
	public UILabel labelIGMWinMessage;
	public UILabel labelIGMTimer;
	public UILabel labelIGMLastRound;
	public UILabel labelIGMTypeMorph;
	public UILabel labelMSMapName;
	public UITextList chat;
	public UITextList chatRoom;
	public UILabel labelIGMLastPlayerConnected;
	//============== list of information
	public List<PlayerReadyInfo> listPlayerReadyInfo = new List<PlayerReadyInfo>();
	public List<RoomInfo> listRoomInfo = new List<RoomInfo>();
	/// <summary>
	/// The constructor argument only sets capacity, so Count is 0 until the five row slots are
	/// filled in the inspector. SetCustomRoomInfoGui walks Count rows and pages by five, so it
	/// expects five entries.
	/// </summary>
	public List<CustomRoomInfo> listCustomRoomInfo = new List<CustomRoomInfo>(5);
	public List<Texture> listTextureIconMap = new List<Texture>();
	public List<string> listHintMessage = new List<string>();
	/// <summary>
	/// Rows from index 0 take hunter players and rows from index 3 take all others, as filled by
	/// GetStatsGame.
	/// </summary>
	public List<PlayerStats> listPlayerStats = new List<PlayerStats>();
	public List<GameObject> listDescriptionMode = new List<GameObject>();
	//==========private
	private int idNPRoomInfoShow; //next and previous customs room list
	private bool paused;
	/// <summary>
	/// Cleared on each in-game chat submit and set again 0.3 seconds later by resetCDMessageChat.
	/// </summary>
	bool canChat = true;
	bool canChatRoom = true;
	
	public  UITexture texMapIcon;
	/// <summary>
	/// Shared index for the chosen map. It indexes listTextureIconMap, filters custom rooms by
	/// their "L" property, is stored as "L" in created rooms and is passed to
	/// LevelManager.ChangeLevel.
	/// </summary>
	public 	int mapSelected;
	/// <summary>
	/// Set to 1 by Matchmaking and to 2 by CustomGame, reset to 0 whenever the multiplayer menu
	/// opens, and passed to LevelManager.ChangeLevel by PlayTheMap.
	/// </summary>
	private int stateCustomOrMatchmaking; //0 by default, 1 for matchmaking and 2 for custom game
	public	GameObject texTarget; 

	void Awake(){
		// Awake runs before any Start in the scene, so setting the instance here makes it
		// available to every other script's Start.
		instance = this;
		
	}
	
	// Use this for initialization
	void Start () {
		// Each line assigns rather than adds to the NGUI listener delegate, so any handler set
		// earlier on that button is replaced.
		UIEventListener.Get(b_MM_Multiplayer).onClick = StartMultiplayerGame;
		UIEventListener.Get(b_MM_Settings).onClick = Settings;
		UIEventListener.Get(b_MM_Quit).onClick = QuitApp;
		UIEventListener.Get(b_SM_Credit).onClick = Credit;
		UIEventListener.Get(b_SM_Back).onClick = BackSettingsToMM;
		UIEventListener.Get(b_CtM_Back).onClick = BackCreditToSettings;
		UIEventListener.Get(b_CM_Back).onClick = ConnectionReturnToMainMenu;
		UIEventListener.Get(b_MUM_Matchmaking).onClick = Matchmaking;
		UIEventListener.Get(b_MUM_CustomGame).onClick = CustomGame;
		UIEventListener.Get(b_MUM_ReturnToMainMenu).onClick = MUMReturnToMM;
		UIEventListener.Get(b_CGR_Refresh).onClick = RefreshCustomRoomList;
		UIEventListener.Get(b_CGR_Next).onClick = NextCustomRoomList;
		UIEventListener.Get(b_CGR_Previous).onClick = PreviousCustomRoomList;
		UIEventListener.Get(b_CGR_BackToMUM).onClick = BackCGMToMUM;
		UIEventListener.Get(b_CGR_JoinCustomGame).onClick = JoinCustomGamePrivate;
		UIEventListener.Get(b_CGR_CreateCustomGame).onClick = CreateCustomGameButtonTo;
		UIEventListener.Get(b_CGR_JoinCustonRoom1).onClick = JoinCustomRoom1;
		UIEventListener.Get(b_CGR_JoinCustonRoom2).onClick = JoinCustomRoom2;
		UIEventListener.Get(b_CGR_JoinCustonRoom3).onClick = JoinCustomRoom3;
		UIEventListener.Get(b_CGR_JoinCustonRoom4).onClick = JoinCustomRoom4;
		UIEventListener.Get(b_CGR_JoinCustonRoom5).onClick = JoinCustomRoom5;
		UIEventListener.Get(b_CGM_CreateGame).onClick = CreateGame;
		UIEventListener.Get(b_CGM_BackToCGR).onClick = CreateGameMenuBackToCustomRoomMenu;
		UIEventListener.Get(b_GS_Next).onClick = GSToMapSelection;
		UIEventListener.Get(b_GS_Back).onClick = BackGSToMUM;
		UIEventListener.Get(b_GS_NextGamemode).onClick = NextGamemode;
		UIEventListener.Get(b_GS_PreviousGamemode).onClick = PreviousGamemode;
		UIEventListener.Get(b_MS_Play).onClick = PlayTheMap;
		UIEventListener.Get(b_MS_Back).onClick = BackMSToGS;
		UIEventListener.Get(b_MS_NextMap).onClick = NextMap;
		UIEventListener.Get(b_MS_PreviousMap).onClick = PreviousMap;
		UIEventListener.Get(b_RM_Ready).onClick = Ready;
		UIEventListener.Get(b_RM_Menu).onClick = ReturnToMenu;
		UIEventListener.Get(b_RM_KickAfk).onClick = KickAfk;
		UIEventListener.Get(b_IGM_Pause).onClick = Pause;
		UIEventListener.Get(b_IGM_Spectate).onClick = SpectateButtonTap;
		// Uses onPress instead of onClick, so the stats panel shows while the button is held and
		// hides on release through ShowStatsIGM's bool.
		UIEventListener.Get(b_IGM_Stats).onPress = ShowStatsIGM;
		UIEventListener.Get(b_PM_Back).onClick = BackClosePauseMenu;
		UIEventListener.Get(b_PM_ReturnToMM).onClick = PauseReturnToMainMenu;
		
		// Fills the username field before the player can press Multiplayer, which copies it into
		// the Photon player name.
		LoadUsername();
	}
	void Update(){
		// Runs every frame. Once gameState reaches 3, a ready panel left open is closed, which
		// also covers paths that set the state without calling HSPanelIGMenu.
		if(GameManager.instance.gameState == 3 && panelPlayerReady.activeInHierarchy){
			HSPanelListReadyPlayer(false);
		}
	}
	//gestion du username
	void LoadUsername(){
		// GetString returns an empty string when the key was never saved, and the check below then
		// keeps the input field's existing text.
		string username = PlayerPrefs.GetString("Username");
		if(username != string.Empty){
			in_MM_Username.text = username;
		}
	}
	
	void SaveUsername(){
		// Called from StartMultiplayerGame, so the name saved is the one just given to
		// PhotonNetwork.player.
		PlayerPrefs.SetString("Username",in_MM_Username.text);
	}
	//==================================================================================================
	//================================ Change Gui
	//==================================================================================================
	public void HSPanelLoading(bool show){
		panelLoading.SetActive(show);
	}
	public void HSPanelLoadingLevel(bool show){
		panelLoadingLevel.SetActive(show);
	}
	public void SetLoadingStatus(int pourcent){
		// For example, 45 gives "Loading : 45%".
		labelLoadingInitPourcent.text = "Loading : "+pourcent +"%";
	}
	
	public void HSPanelMainMenu(bool show){
		panelMainMenu.SetActive(show);
		Debug.Log("Main menu");
		// Showing the main menu resets gameState to 0, turns off the joystick and spectate button,
		// and resets the spectator camera. It also clears the room chat and hides the multiplayer
		// panel, so none of these carry over from a left game.
		if(show){
			GameManager.instance.gameState = 0;
			GameManager.instance.ActiveJoystick(false);
			HSSpectateButton(false);
			CamSpect.instance.ResetPosCam();
			ClearRoomChat();
			HSPanelMultiplayerMenu(false);
		}
	}
	public void HSPanelSettingsMenu(bool show){
		panelSettingsMenu.SetActive(show);
	}
	public void HSPanelCreditMenu(bool show){
		panelCreditMenu.SetActive(show);
	}
	public void SetLoadingLevelStatus(int pourcent){
		labelLoadingLevelPourcent.text = "Loading Level : "+pourcent+"%";
	}
	public void HSPanelConnectionMenu(bool show){
		panelConnectionMenu.SetActive(show);
	}
	public void HSPanelMultiplayerMenu(bool show){
		panelMultiplayerMenu.SetActive(show);
		Debug.Log("Multiplayer menu");
		// If Photon is not connected, the panel is hidden again and the main menu is shown
		// instead. In both branches the mode choice is then reset to 0 and gameState is set to 1.
		if(show){
			HSPanelMapSelection(false);
			if(PhotonNetwork.connected){
				ShowAmountPlayerConnectedOnMM();

			}else{ 	//Retourne au menu car pas connecter
				panelMultiplayerMenu.SetActive(false);
				HSPanelMainMenu(true);
			}
			stateCustomOrMatchmaking = 0;  //Causer par la fonction Matchmaking + custom game

			GameManager.instance.gameState = 1;
		}
	}
	public void HSPanelCustomGame(bool show){
		panelCustomGame.SetActive(show);
		if(show){
			// Calls GameManager.SHAdsMob(false) each time the custom room list opens, as
			// HSPanelListReadyPlayer does for the ready list.
			GameManager.instance.SHAdsMob(false);
		}
	}
	public void HSPanelCreateGame(bool show){
		panelCreateGame.SetActive(show);
	}
	public void HSPanelGamemodeSelection(bool show){
		panelGamemodeSelectionMenu.SetActive(show);
	}
	public void HSPanelMapSelection(bool show){
		panelMapSelectionMenu.SetActive(show);
	}
	public void HSPanelListReadyPlayer(bool show){
		panelPlayerReady.SetActive(show);
		// Showing the ready list sets gameState to 2. Update closes the panel again once gameState
		// becomes 3.
		if(show){
			GameManager.instance.gameState = 2;
			GameManager.instance.SHAdsMob(false);
		}
	}
	public void HSTexTarget(bool show){
		texTarget.SetActive(show);
	}
	public void HSPanelIGMenu(bool show){
		panelIGMenu.SetActive(show);
		// Showing the in-game menu sets gameState to 3 and closes the ready list. Hiding it turns
		// the first-person view off and closes the stats panel.
		if(show){
			GameManager.instance.gameState = 3;
			HSPanelListReadyPlayer(false);
		}else{
			GameManager.instance.ChangeStateFpsView(false);
			HSPanelIGMStats(false);

		}
	}
	public void HSPanelIGMStats(bool show){
		panelIGMStats.SetActive(show);
	}
	public void HSPanelHideScreen(bool show){
		panelHideScren.SetActive(show);
		// Does the same state change as showing the in-game menu: gameState becomes 3 and the
		// ready list closes.
		if(show){
			GameManager.instance.gameState = 3;
			HSPanelListReadyPlayer(false);
		}
	}
	public void HSPanelPauseMenu(bool show){
		panelPauseMenu.SetActive(show);
	}
	public void HSSpectateButton(bool show){
		b_IGM_Spectate.SetActive(show);
		// Showing the spectate button also disables the joystick. Hiding it leaves the joystick as
		// it was.
		if(show == true){
			GameManager.instance.ActiveJoystick(false);
		}
	}
	//==================================================================================================
	//================================ Button Main Menu
	//==================================================================================================
	void StartMultiplayerGame(GameObject go){
		// The typed name becomes the network player name before any connection is tried. It is
		// also what chat and the ready list display.
		PhotonNetwork.player.name = in_MM_Username.text;
		SaveUsername();
		HSPanelMainMenu(false);
		// When not yet connected, the connection panel shows a waiting status with its back button
		// hidden, and MatchRandom starts the lobby connection. When already connected, the
		// multiplayer menu opens at once.
		if(PhotonNetwork.connected == false){
			ConnectionStatus(true);
			HSPanelConnectionMenu(true);
			MatchRandom.instance.ConnectionLobby();
		}else{
			HSPanelMultiplayerMenu(true);
		}
	}
	void Settings(GameObject go){
		HSPanelMainMenu(false);
		HSPanelSettingsMenu(true);
	}
	void QuitApp(GameObject go){
		Application.Quit();
	}
	//==================================================================================================
	//================================ Button Settings Menu
	//==================================================================================================
	void BackSettingsToMM(GameObject go){
		HSPanelSettingsMenu(false);
		HSPanelMainMenu(true);
	}
	void Credit(GameObject go){
		HSPanelSettingsMenu(false);
		HSPanelCreditMenu(true);
	}
	//==================================================================================================
	//================================ Button Credit Menu
	//==================================================================================================
	void BackCreditToSettings(GameObject go){
		HSPanelCreditMenu(false);
		HSPanelSettingsMenu(true);
	}
	//==================================================================================================
	//================================ Button Connection Menu
	//==================================================================================================
	void ConnectionReturnToMainMenu(GameObject go){
		// The main menu is shown first, so its reset steps run before the connection panel is
		// hidden.
		HSPanelMainMenu(true);
		HSPanelConnectionMenu(false);
	}
	//==================================================================================================
	//================================ Button Multiplayer game mode selection Menu (MUM)
	//==================================================================================================
	void MUMReturnToMM(GameObject go){
		HSPanelMultiplayerMenu(false);
		HSPanelMainMenu(true);
	}
	void ReturnToMenu(GameObject go){
		// Leaves the Photon room and resets GameManager, then hides the ready, main, pause and
		// multiplayer panels. This method shows no panel of its own.
		PhotonNetwork.LeaveRoom();
		HSPanelListReadyPlayer(false);
		GameManager.instance.Reset();
		HSPanelMainMenu(false);
		HSPanelPauseMenu(false);
		HSPanelMultiplayerMenu(false);
	}
	void Matchmaking(GameObject go){
		// Mode 1 relabels the map screen's confirm button "Play". Any current room is left before
		// the game mode screen opens.
		stateCustomOrMatchmaking = 1;
		HSPanelMultiplayerMenu(false);
		HSPanelGamemodeSelection(true);
		if(PhotonNetwork.room != null) 
			PhotonNetwork.LeaveRoom();
		labelMSMSCButtonNextOrPlay.text = "Play";
	}
	void CustomGame(GameObject go){
		Debug.Log ("Custom game");
		// Mode 2 relabels the map screen's confirm button "Next", and the same game mode and map
		// screens are reused for a custom game.
		stateCustomOrMatchmaking = 2;
		if(PhotonNetwork.room != null){			//Si ya une room
			PhotonNetwork.LeaveRoom();
		}
		HSPanelMultiplayerMenu(false);
		HSPanelGamemodeSelection(true);
		labelMSMSCButtonNextOrPlay.text = "Next";
	}
	//==================================================================================================
	//================================ Button Custom Room List (CGR)
	//==================================================================================================
	void RefreshCustomRoomList(GameObject go){
		// While inside a room, a press only leaves it and the list is not rebuilt. A second press,
		// made outside a room, rebuilds the list from the first page.
		if(PhotonNetwork.room != null){
			PhotonNetwork.LeaveRoom();
		}else{
			GetRoomList(0);
		}
	}
	void NextCustomRoomList(GameObject go){
		// Pages step by five, one per row slot. A step past the last room is taken back, so with
		// 12 rooms it goes 0, 5, 10 and stays at 10.
		idNPRoomInfoShow = idNPRoomInfoShow + 5;
		if(idNPRoomInfoShow >= listRoomInfo.Count){
			idNPRoomInfoShow = idNPRoomInfoShow - 5;
		}
		GetRoomList(idNPRoomInfoShow);
	}
	void PreviousCustomRoomList(GameObject go){
		// Clamps at the first page. From 5 it goes to 0, and from 0 it goes to -5, which is then
		// set back to 0.
		idNPRoomInfoShow = idNPRoomInfoShow - 5;
		if(idNPRoomInfoShow <= 0){
			idNPRoomInfoShow = 0;
		}	
		GetRoomList(idNPRoomInfoShow);
	}
	void BackCGMToMUM(GameObject go){
		// Empties the filtered room list so stale entries are not paged through when the custom
		// list is opened again.
		listRoomInfo.Clear();

		HSPanelCustomGame(false);
		HSPanelMultiplayerMenu(true);
	}
	void CreateCustomGameButtonTo(GameObject go){
		listRoomInfo.Clear();
		HSPanelCustomGame(false);
		HSPanelCreateGame(true);
	}
	void JoinCustomGamePrivate(GameObject go){
		// Joins by the exact typed room name. Rooms created with the private toggle are left out
		// of the lobby list, so this is the way into them.
		if(in_CGR_RoomPrivateName.text != string.Empty){
			PhotonNetwork.JoinRoom(in_CGR_RoomPrivateName.text);
		}
	}
	void JoinCustomRoom1(GameObject go){
		// The five row handlers pass slot indices 0 to 4. JoinCustomGameFromTheList reads the room
		// name from that slot's label.
		JoinCustomGameFromTheList(0);
	}
	void JoinCustomRoom2(GameObject go){
		JoinCustomGameFromTheList(1);
	}
	void JoinCustomRoom3(GameObject go){
		JoinCustomGameFromTheList(2);
	}
	void JoinCustomRoom4(GameObject go){
		JoinCustomGameFromTheList(3);
	}
	void JoinCustomRoom5(GameObject go){
		JoinCustomGameFromTheList(4);
	}
	
	//==================================================================================================
	//================================ Button Create Game Menu (CGM)
	//==================================================================================================
	void CreateGame(GameObject go){
		// While inside a room, a press only leaves it and no room is created. A later press
		// outside a room creates the new one.
		if(PhotonNetwork.room != null){
			PhotonNetwork.LeaveRoom();
		}else{
			if(in_CGM_CreateNewRoomName.text != string.Empty){
				// Both branches store the map index as "L", the view mode as "View" and the game
				// mode as "Gm", and list those three keys in the lobby so GetRoomList can read
				// them. The arguments after the name are visible, open and a player limit of 6.
				// The private toggle only sets visible to false.
				if(t_CGM_toggle.value){							//Private custom room
					ExitGames.Client.Photon.Hashtable customHash = new ExitGames.Client.Photon.Hashtable();
					customHash.Add("L",mapSelected);
					customHash.Add("View",GameManager.instance.FpsMode);
					customHash.Add("Gm",GameManager.instance.gameMode);
					string[] propertiesInLobby = {"L","View","Gm"}; 

					PhotonNetwork.CreateRoom(in_CGM_CreateNewRoomName.text, false, true,6,customHash,propertiesInLobby);
				}else{											//Publique custom room
					ExitGames.Client.Photon.Hashtable customHash = new ExitGames.Client.Photon.Hashtable();
					customHash.Add("L",mapSelected);
					customHash.Add("View",GameManager.instance.FpsMode);
					customHash.Add("Gm",GameManager.instance.gameMode);
					string[] propertiesInLobby = {"L","View","Gm"}; 

					PhotonNetwork.CreateRoom(in_CGM_CreateNewRoomName.text, true, true,6,customHash,propertiesInLobby);
				}
			}
		}
	}
	void CreateGameMenuBackToCustomRoomMenu(GameObject go){
		// Returns to the custom room list and rebuilds it from offset 0. idNPRoomInfoShow keeps
		// its old value for the next Next or Previous press.
		HSPanelMultiplayerMenu(false);
		HSPanelCreateGame(false);
		HSPanelCustomGame(true);

		GetRoomList(0);
	}
	//==================================================================================================
	//================================ Button GAMEMODE SELECTION (GS)
	//==================================================================================================
	void GSToMapSelection(GameObject go){
		HSPanelGamemodeSelection(false);
		HSPanelMapSelection(true);

	}
	void BackGSToMUM(GameObject go){
		HSPanelGamemodeSelection(false);
		HSPanelMultiplayerMenu(true);
	}
	void NextGamemode(GameObject go){
		// Wraps around the number of description panels. With two descriptions, mode 1 goes to 2,
		// which is reset to 0.
		GameManager.instance.gameMode++;
		if(GameManager.instance.gameMode >= listDescriptionMode.Count)
			GameManager.instance.gameMode = 0;
		SetDescriptionGamemode();
	}
	void PreviousGamemode(GameObject go){
		// Wraps backward. With two descriptions, mode 0 goes to -1, which becomes 1.
		GameManager.instance.gameMode--;
		if(GameManager.instance.gameMode < 0)
			GameManager.instance.gameMode = listDescriptionMode.Count-1;
		SetDescriptionGamemode();
	}
	//==================================================================================================
	//================================ Button MAP SELECTION (MS)
	//==================================================================================================
	void PlayTheMap(GameObject go){
		HSPanelMapSelection(false);
		// The toggle sets GameManager.FpsMode to 1 when on and 0 when off. GetRoomList compares
		// that value with each room's "View" property.
		if(t_PM_FPSView.value){
			GameManager.instance.FpsMode = 1;
		}else{
			GameManager.instance.FpsMode = 0;
		}
		if(PhotonNetwork.room != null){
			PhotonNetwork.LeaveRoom();
		}
		// Any room left from an earlier visit is exited before LevelManager gets the map index and
		// the matchmaking or custom mode value.
		LevelManager.instance.ChangeLevel(mapSelected,stateCustomOrMatchmaking);
	}
	void BackMSToGS(GameObject go){
		HSPanelMapSelection(false);
		HSPanelGamemodeSelection(true);
	}
	
	
	void NextMap(GameObject go){
		mapSelected ++;
		// Wraps on the level count. With three levels, 2 goes to 3, which becomes 0.
		// listTextureIconMap needs at least that many icons, because SetMapIconAndName indexes it
		// with the same value.
		if(mapSelected >= LevelManager.instance.listLevel.Count){
			mapSelected = 0;
		}
		SetMapIconAndName();
	}
	void PreviousMap(GameObject go){
		mapSelected--;
		if(mapSelected < 0){
			mapSelected = LevelManager.instance.listLevel.Count -1;
		}
		SetMapIconAndName();
	}
	//==================================================================================================
	//================================ Button READY MENU (RM)
	//==================================================================================================
	void Ready(GameObject go){
		Debug.Log("Ready");
		// Marks this client ready locally, then asks NetworkRPC to send the new state to the
		// master.
		NetworkRPC.instance.readyState = true;
		NetworkRPC.instance. CallMasterChangeMyState();
	}
	void KickAfk(GameObject go){
		Debug.Log("Kick button");
		NetworkRPC.instance.CallAskKick();
	}
	//==================================================================================================
	//================================ Button IN GAME MENU (IGM)
	//==================================================================================================
	void Pause(GameObject go){
		// Flips the pause flag and shows the pause panel to match. A second press of the same
		// button closes it.
		if(paused){
			paused = false;
		}else{
			paused = true;
		}
		HSPanelPauseMenu(paused);
		
	}
	void BackClosePauseMenu(GameObject go){
		HSPanelPauseMenu(false);
		paused = false;
		// Closing the pause menu saves the slider value through GameManager. OnChangeSlider has
		// already been applying the value live while the slider moved.
		GameManager.instance.SaveSensitivity(sliderSensitivity.value);
	}
	void PauseReturnToMainMenu(GameObject go){
		HSPanelPauseMenu(false);
		// Clears the pause flag before the reset, so the next Pause press opens the menu instead
		// of closing it.
		paused = false;
		GameManager.instance.Reset();
	}
	void SpectateButtonTap(GameObject go){
		GameManager.instance.SpectTap();
	}
	//====================================================================================================
	//======================== slider sensitivity
	//===================================================================================================

	public void OnChangeSlider(){
		GameManager.instance.sensitivy = sliderSensitivity.value;
	}
	//====================================================================================================
	//=================== Panel info type morph
	//====================================================================================================
	
	public void ChangeTypeMorph(string name){
		labelIGMTypeMorph.text = name;
	}
	//====================================================================================================
	//======================== Player stats
	//===================================================================================================

	void ShowStatsIGM(GameObject go,bool press){
		if(press){
			GetStatsGame();
			HSPanelIGMStats(true);
		}else{
			HSPanelIGMStats(false);
		}
	}
	void GetStatsGame(){
		// iWolf counts hunter rows from 0, and iProp counts other rows, which are written starting
		// at row 3.
		int iWolf = 0;
		int iProp = 0;
		// Every row is blanked first, so rows of players who have left show nothing instead of old
		// values.
		for(int i = 0;i<listPlayerStats.Count;i++){
			listPlayerStats[i].username.text = string.Empty;
			listPlayerStats[i].death.text = string.Empty;
			listPlayerStats[i].alive.text = string.Empty;
			listPlayerStats[i].kill.text = string.Empty;
		}

		for(int i = 0;i<listPlayerStats.Count;i++){
			// Rows beyond the current player count only keep their blank text. The loop index
			// walks PhotonNetwork.playerList, while the row written is picked by team.
			if(i < PhotonNetwork.playerList.Length){
				// A "Team" value of "2" puts the player in the red hunter rows, and any other
				// value puts them in the cyan rows. A "Vie" value of "1" leaves the status blank,
				// and any other value shows "Dead". "Death" and "Kill" are copied as text. For
				// example, with a hunter, a prop and another hunter in list order, rows 0, 3 and 1
				// are filled.
				if(PhotonNetwork.playerList[i].customProperties["Team"].ToString() == "2"){  //Premier list pour les hunters
					listPlayerStats[iWolf].username.text = "[FF5555]"+PhotonNetwork.playerList[i].name;
					if(PhotonNetwork.playerList[i].customProperties["Vie"].ToString() == "1"){
						listPlayerStats[iWolf].alive.text = string.Empty;
					}else{
						listPlayerStats[iWolf].alive.text = "[FF5555]Dead";
					}
					listPlayerStats[iWolf].death.text = "[FF5555]"+PhotonNetwork.playerList[i].customProperties["Death"].ToString();
					listPlayerStats[iWolf].kill.text = "[FF5555]"+PhotonNetwork.playerList[i].customProperties["Kill"].ToString();
					iWolf++;
				}else{
					listPlayerStats[iProp+3].username.text = "[55FFFF]"+PhotonNetwork.playerList[i].name;
					if(PhotonNetwork.playerList[i].customProperties["Vie"].ToString() == "1"){
						listPlayerStats[iProp+3].alive.text = string.Empty;
					}else{
						listPlayerStats[iProp+3].alive.text = "[55FFFF]Dead";
					}
					listPlayerStats[iProp+3].death.text = "[55FFFF]"+PhotonNetwork.playerList[i].customProperties["Death"].ToString();
					listPlayerStats[iProp+3].kill.text = "[55FFFF]"+PhotonNetwork.playerList[i].customProperties["Kill"].ToString();
					iProp++;
				}
			}
		}
	}	
	//====================================================================================================
	//=============== lobby connection & custom room
	//===================================================================================================
	public void ConnectionStatus(bool init){
		// true shows the waiting text and hides the back button. false shows the failure text and
		// brings the back button back, so the player can leave the connection panel.
		if(init){
			labelCMConnection.text = "Wait Connection...";
			b_CM_Back.SetActive(false);
		}else{
			labelCMConnection.text = "Fail to Connect";
			b_CM_Back.SetActive(true);
		}
	}
	
	public void GetRoomList(int id){
		// Rebuilds listRoomInfo from Photon's lobby rooms. Only rooms whose "L" matches
		// mapSelected and whose "View" matches the current FpsMode are kept. For example, with map
		// 1 and FpsMode 0, a room with L 1 and View 0 is kept, while rooms with L 1 and View 1, or
		// L 2, are dropped.
		listRoomInfo.Clear();
		foreach(RoomInfo customRoomInfo in PhotonNetwork.GetRoomList()){
			string customLevel = customRoomInfo.customProperties["L"].ToString();     // On regarde si la map de la custom room = celle selectionner
			string customFpsMode = customRoomInfo.customProperties["View"].ToString();
			if(customLevel == mapSelected.ToString()){
				if(GameManager.instance.FpsMode == 1 && customFpsMode == "1" || GameManager.instance.FpsMode == 0 && customFpsMode == "0"){
					listRoomInfo.Add(customRoomInfo);

				}
			}
		}
		SetCustomRoomInfoGui(id);
	}
	void SetCustomRoomInfoGui(int id){
		// Fills each row slot from listRoomInfo starting at offset id. For example, with 7 rooms
		// and id 5, rows 0 and 1 show rooms 5 and 6 and rows 2 to 4 are hidden. A room with an
		// empty name also hides its row.
		for(int i = 0;i<listCustomRoomInfo.Count;i++){
			if(i+id < listRoomInfo.Count){												//Si il a une room de dispo
				if(listRoomInfo[i+id].name != string.Empty){
					listCustomRoomInfo[i].roomInfoGroupGo.SetActive(true);
					listCustomRoomInfo[i].roomLabelName.text = listRoomInfo[i+id].name;
					// The player limit shown is fixed at 6, matching the limit CreateGame passes
					// to Photon.
					listCustomRoomInfo[i].roomLabelAmountPlayer.text = listRoomInfo[i+id].playerCount + "/6";
				}else{
					listCustomRoomInfo[i].roomInfoGroupGo.SetActive(false);
				}
			}else{
				listCustomRoomInfo[i].roomInfoGroupGo.SetActive(false);
			}
		}
	}
	
	void JoinCustomGameFromTheList(int idButton){
		// Joins by the name written into the row label by SetCustomRoomInfoGui, so it relies on
		// that label being current. A hidden row still has the text of the last room it showed.
		PhotonNetwork.JoinRoom(listCustomRoomInfo[idButton].roomLabelName.text);
	}
	
	
	
	//===============================================================================================
	//================================ SetLabelOnMapSelection
	//===============================================================================================
	void SetMapIconAndName(){
		// The icon is taken by index from listTextureIconMap. Indices without a case of their own
		// get the first label.
		texMapIcon.mainTexture = listTextureIconMap[mapSelected];
		switch(mapSelected){
		case 0:
			labelMSMapName.text = "Map name : City";
			break;
		case 1:
			labelMSMapName.text = "Map name : Farm";
			break;
		case 2:
			labelMSMapName.text = "Map name : Village";
			break;
		default:
			labelMSMapName.text = "Map name : City";
			break;
			
		}
	}
	
	//=====================================================================
	//======================== Chat manager
	//=====================================================================
	public void SubmitMessageChat(){
		Debug.Log("Say " + in_IGM_ChatLabel.text);
		// A message is sent only when the cooldown flag is set and the label is not empty. The
		// input is still cleared, a 0.3 second timer still starts and the flag still drops on
		// every call, even when nothing was sent.
		if(canChat && in_IGM_ChatLabel.text != string.Empty){
	 		// The player name is wrapped in "[-]" tags before the text, and the whole line goes to
	 		// all players through NetworkRPC.
	 		NetworkRPC.instance.CallSendMessageChat("[-]" + PhotonNetwork.player.name + "[-] : " + in_IGM_ChatLabel.text);
		}
		in_IGM_Chat.value = string.Empty;
		in_IGM_ChatLabel.text = string.Empty;
		StartCoroutine(resetCDMessageChat());
		canChat = false;
	}
	
	IEnumerator resetCDMessageChat(){
		yield return new WaitForSeconds(0.3f);
		canChat = true;
	}
	
	//=====================================================================
	//======================== chat in the room
	//=====================================================================
	public void SubmitMessageRoomChat(){
		// Unlike the in-game chat, the whole submit, input clearing included, is skipped while the
		// room chat cooldown is running.
		if(canChatRoom){
			if(in_LP_RoomChatLabel.text != string.Empty){
				NetworkRPC.instance.CallSendMessageRoomChat("[-]" + PhotonNetwork.player.name + "[-] : " + in_LP_RoomChatLabel.text);
			}
			in_LP_RoomChat.value = string.Empty;
			in_LP_RoomChatLabel.text = string.Empty;
			StartCoroutine(resetCDMessageRoomChat());
			canChatRoom = false;
		}
	}
	
	IEnumerator resetCDMessageRoomChat(){
		yield return new WaitForSeconds(0.3f);
		canChatRoom = true;
	}
	
	//=====================================================================
	//======================== Player list manager and ready
	//=====================================================================
	public void ResetPlayerListAndReady(){
		// Blanks every ready row, hiding it and setting its sprite red, whatever number of players
		// is present.
		for(int i = 0;i<listPlayerReadyInfo.Count;i++){
			ResetLabelUsernameReady(i); //Reset label in UI
		}
	}
	public void ShowPlayerListAndReady(){
		panelPlayerReady.SetActive(true);

		b_RM_Ready.SetActive(true);

		// Ready rows match NetworkRPC.sna by index. Slots equal to resetIDNull are skipped and
		// keep whatever state they had, which is hidden after ResetPlayerListAndReady.
		for(int i = 0;i<NetworkRPC.instance.sna.Length;i++){
			if(NetworkRPC.instance.sna[i] != NetworkRPC.instance.resetIDNull){   //Si le player n'est pas deco
				listPlayerReadyInfo[i].playerInfoGroupGO.SetActive(true);
				listPlayerReadyInfo[i].playerLabelUsername.text = NetworkRPC.instance.snaUsername[i]; //Set le pseudo pour l'affichage
			}
		}
	}
	public void ReadyStateFromOtherPlayer(){
		// Colours every row over sna.Length, green for ready and red otherwise.
		// listPlayerReadyInfo needs at least that many rows.
		for(int i = 0;i<NetworkRPC.instance.sna.Length;i++){
			if(NetworkRPC.instance.snaReady[i]){
				listPlayerReadyInfo[i].playerReadySprite.color = Color.green;
			}else{
				listPlayerReadyInfo[i].playerReadySprite.color = Color.red;
			}
		}
	}
	public void ResetLabelUsernameReady(int z){
		listPlayerReadyInfo[z].playerLabelUsername.text = string.Empty;
		listPlayerReadyInfo[z].playerReadySprite.color = Color.red;
		listPlayerReadyInfo[z].playerInfoGroupGO.SetActive(false);
	}
	
	//========================================================================
	//========================= Change health
	public void ChangeMyHealth(int amount){
		// Negative values are shown as 0, so -15 displays "0".
		if(amount >= 0){
			labelIGMHealth.text = amount.ToString();
		}else{
			labelIGMHealth.text = "0";
		}
	}
	//========================================================================
	//========================= Message win
	public void SetMessageWin(int teamwin){
		// Only 1 and 2 set the text. Any other value shows the label with its previous text.
		if(teamwin == 1){
			labelIGMWinMessage.text = "[55FFFF] Prop win";
		}else if (teamwin == 2) {
			labelIGMWinMessage.text = "[FF5555] Hunter win";
		}
		Debug.Log("Team win "+teamwin);
		ShowMessageWin(true);
	}
	void ShowMessageWin(bool show){
		labelIGMWinMessage.enabled = show;
		if(show){
			// Each show starts its own 3 second timer, so a second win message within that time is
			// hidden when the first timer ends.
			StartCoroutine(HideAfterSMessageWin());
		}
	}
	IEnumerator HideAfterSMessageWin(){
		yield return new WaitForSeconds(3.0f);
		ShowMessageWin(false);
	}
	//========================================================================
	//========================= Timer
	public void SetTimerText(string texttime){

		labelIGMTimer.text = texttime;
	}
	//========================================================================
	//========================== show last round text
	public void ShowMessageLastRound(bool show){
		labelIGMLastRound.enabled = show;
		if(show){
			// Hidden again after 5 seconds by its own timer. Each call starts another one.
			StartCoroutine(HideAfterSMLastRound());
		}
	}
	IEnumerator HideAfterSMLastRound(){
		yield return new WaitForSeconds(5.0f);
		ShowMessageLastRound(false);
	}
	//==========================================================================
	public void SetMessageInChat(string message){
		chat.Add(message);
	}
	
	public void SetMessageInRoomChat(string message){
		chatRoom.Add(message);
	}
	//======================================================================
	//show last player if he can join the game
	public void ShowMessageLastPlayer(bool show){
		labelIGMLastPlayerConnected.enabled = show;
		if(show){
			// Hidden again after 6 seconds. Each show starts its own timer, as with the other
			// timed labels.
			StartCoroutine(HideAfterSMLastPlayer());
		}
	}
	IEnumerator HideAfterSMLastPlayer(){
		yield return new WaitForSeconds(6.0f);
		ShowMessageLastPlayer(false);
	}
	//========================================================================
	
	public void ClearChat(){
		chat.Clear();
	}
	
	public void ClearRoomChat(){
		chatRoom.Clear ();
	}
	//======================================================================
	//label on the main menu
	void ShowAmountPlayerConnectedOnMM(){
		// This check gives a second fallback text. The only caller, HSPanelMultiplayerMenu, runs
		// it only while connected.
		if(PhotonNetwork.connected){
			labelMUMAmountPlayer.text = PhotonNetwork.countOfPlayers.ToString()+" Player Connected";
		}else{
			labelMUMAmountPlayer.text = "n/a You are not connected";
		}
	}
	//==========================================================
	//========== show game mode description
	void SetDescriptionGamemode(){
		// Hides every description, then shows the one at the current game mode index. Only modes 0
		// and 1 set the mode label, and other indices keep the previous text.
		for(int i = 0;i<listDescriptionMode.Count;i++){
			listDescriptionMode[i].SetActive(false);
		}
		listDescriptionMode[GameManager.instance.gameMode].SetActive(true);
		switch(GameManager.instance.gameMode){
		case 0:
			labelGSMode.text = "Normal";

			break;
		case 1:
			labelGSMode.text = "Shrubbery";

			break;
		}
	}
}
