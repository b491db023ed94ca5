/*
 * Lobby tests driven by typed lines through helpers inherited from GameTest: connecting or failing
 * to, cycling game modes and maps, loading an arena, matchmaking against rooms seeded with
 * LoopbackService.AddRoom, paging the custom room list, joining by a private name, and creating
 * rooms. Every assertion reads back widget texts, shown panels or Photon room state, so the tests
 * depend on the widget and panel names that Scene builds.
 */
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class LobbyTests : GameTest
{
	/// <summary>
	/// These are the room properties matchmaking compares: L is the map index, View the view and Gm
	/// the game mode, so Props(1, 0, 0) stands for a Farm room.
	/// </summary>
	static Hashtable Props(int map, int view, int mode)
	{
		return new Hashtable { { "L", map }, { "View", view }, { "Gm", mode } };
	}

	[Fact]
	public void ConnectingWaitsThenShowsPlayerCount()
	{
		// Five seconds pass before the main menu's button is clicked, and the player count appears
		// only after a further 0.1 s.
		Do("wait 5", "click b_MM_Multiplayer");
		Assert.Equal("Wait Connection...", Gui.labelCMConnection.text);
		Assert.False(Shown("b_CM_Back"));
		Do("wait 0.1");
		Assert.True(Shown("panelMultiplayerMenu"));
		Assert.Equal("1 Player Connected", Gui.labelMUMAmountPlayer.text);
	}

	[Fact]
	public void UnreachableServiceFailsAndBackReturnsToMainMenu()
	{
		LoopbackService.reachable = false;
		Do("wait 5", "click b_MM_Multiplayer", "wait 0.1");
		Assert.Equal("Fail to Connect", Gui.labelCMConnection.text);
		Do("click b_CM_Back");
		Assert.True(Shown("panelMainMenu"));
		Assert.False(Shown("panelConnectionMenu"));
	}

	[Fact]
	public void GameModeCyclesWithDescriptions()
	{
		Connect();
		Do("click b_MUM_Matchmaking", "click b_GS_NextGamemode");
		Assert.Equal("Shrubbery", Gui.labelGSMode.text);
		Assert.True(Shown("Shrubbery description"));
		Assert.False(Shown("Normal description"));
		Do("click b_GS_NextGamemode");
		Assert.Equal("Normal", Gui.labelGSMode.text);
		Do("click b_GS_PreviousGamemode");
		Assert.Equal(1, GameManager.instance.gameMode);
	}

	[Fact]
	public void MapCyclesAndPlayLoadsTheArenaWithTheCameraThere()
	{
		Connect();
		// Previous from City wraps to Village, map index 2, which loads scene 3.
		Do("click b_MUM_Matchmaking", "click b_GS_Next", "click b_MS_PreviousMap");
		Assert.Equal("Map name : Village", Gui.labelMSMapName.text);
		Assert.Equal("Village icon", Gui.texMapIcon.mainTexture.name);
		Do("click b_MS_Play");
		Assert.True(Shown("panelLoadingLevel"));
		Do("wait 2");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, GameManager.instance.map);
		Assert.False(Shown("panelLoadingLevel"));
		Assert.Equal(212f, Camera.main.transform.position.x);
		Assert.Equal(216f, Camera.main.transform.position.z);
	}

	[Fact]
	public void MatchmakingJoinsOnlyARoomOfTheSameMapViewAndMode()
	{
		// OtherMode differs only in Gm, so only Same fits map 0, view 0, mode 0.
		LoopbackService.AddRoom("OtherMode", true, "Carol", Props(0, 0, 1));
		LoopbackService.AddRoom("Same", true, "Dan", Props(0, 0, 0));
		PlayMap(0);
		Assert.Equal("Same", PhotonNetwork.room.name);
		Assert.True(Shown("panelPlayerReady"));
	}

	[Fact]
	public void MatchmakingCreatesARoomWhenNoneFits()
	{
		// A closed room, a hidden one and one on another map are all passed over, so a new
		// six-player room is created with this player as master.
		LoopbackService.AddRoom("Closed", true, "Carol", Props(0, 0, 0)).open = false;
		LoopbackService.AddRoom("Hidden", false, "Erin", Props(0, 0, 0));
		LoopbackService.AddRoom("Farm", true, "Dan", Props(1, 0, 0));
		PlayMap(0);
		Assert.DoesNotContain(PhotonNetwork.room.name, new[] { "Closed", "Hidden", "Farm" });
		Assert.Equal(0, PhotonNetwork.room.customProperties["L"]);
		Assert.Equal(6, PhotonNetwork.room.maxPlayers);
		Assert.True(PhotonNetwork.isMasterClient);
	}

	[Fact]
	public void CustomListShowsTheMapsAndViewsRoomsFiveAPageAndJoins()
	{
		// Six matching City rooms fill page one (City1 to City5) and leave City6 alone on page
		// two; Farm and CityFps differ in map or view and are not listed.
		for (int i = 1; i <= 6; i++) LoopbackService.AddRoom("City" + i, true, "Host" + i, Props(0, 0, 0));
		LoopbackService.AddRoom("Farm", true, "Dan", Props(1, 0, 0));
		LoopbackService.AddRoom("CityFps", true, "Eve", Props(0, 1, 0));
		PlayMap(0, true);
		Assert.True(Shown("panelCustomGame"));
		Assert.Equal("City5", Gui.listCustomRoomInfo[4].roomLabelName.text);
		Assert.Equal("1/6", Gui.listCustomRoomInfo[4].roomLabelAmountPlayer.text);
		Do("click b_CGR_Next");
		Assert.Equal("City6", Gui.listCustomRoomInfo[0].roomLabelName.text);
		Assert.False(Shown("room1"));
		Do("click b_CGR_Previous", "click b_CGR_Refresh");
		Assert.Equal("City1", Gui.listCustomRoomInfo[0].roomLabelName.text);
		// The second row's button joins the second room on the page, City2.
		Do("click b_CGR_JoinCustonRoom2", "wait 0.1");
		Assert.Equal("City2", PhotonNetwork.room.name);
	}

	[Fact]
	public void PrivateNameJoinsAHiddenRoomAndAFailedJoinReturnsToTheList()
	{
		LoopbackService.AddRoom("Secret", false, "Dan", Props(0, 0, 0));
		PlayMap(0, true);
		// A hidden room never shows in the list but can be joined by its exact name; an unknown
		// name leaves no room joined and returns to the list.
		Assert.False(Shown("room0"));
		Do("type in_CGR_RoomPrivateName Nowhere", "click b_CGR_JoinCustomGame", "wait 0.1");
		Assert.Null(PhotonNetwork.room);
		Assert.True(Shown("panelCustomGame"));
		Do("type in_CGR_RoomPrivateName Secret", "click b_CGR_JoinCustomGame", "wait 0.1");
		Assert.Equal("Secret", PhotonNetwork.room.name);
		Assert.True(Shown("panelPlayerReady"));
	}

	[Fact]
	public void CreateGameMakesAPublicOrPrivateRoomOfSix()
	{
		PlayMap(0, true);
		Do("click b_CGR_CreateCustomGame", "type in_CGM_CreateNewRoomName Den", "click b_CGM_CreateGame", "wait 0.1");
		Assert.Equal(6, PhotonNetwork.room.maxPlayers);
		Assert.Equal("Den", Assert.Single(PhotonNetwork.GetRoomList()).name);
		// The scene is rebuilt mid-test so the second room is made from a fresh start; with the
		// toggle on, that room is left out of the room list.
		Scene.Build();
		PlayMap(0, true);
		Do("click b_CGR_CreateCustomGame", "type in_CGM_CreateNewRoomName Hut", "type t_CGM_toggle true", "click b_CGM_CreateGame", "wait 0.1");
		Assert.Equal("Hut", PhotonNetwork.room.name);
		Assert.Empty(PhotonNetwork.GetRoomList());
	}

	[Fact]
	public void JoinedRoomSetsModeAndViewAndAnotherMapLoadsThatArena()
	{
		LoopbackService.AddRoom("Fps", false, "Dan", Props(0, 1, 1));
		LoopbackService.AddRoom("Barn", false, "Eve", Props(1, 0, 0));
		PlayMap(0, true);
		Do("type in_CGR_RoomPrivateName Fps", "click b_CGR_JoinCustomGame", "wait 0.1");
		// The joined room's Gm 1 and View 1 become the game mode, FpsMode and the FPS toggle.
		Assert.Equal(1, GameManager.instance.gameMode);
		Assert.Equal(1, GameManager.instance.FpsMode);
		Assert.True(Gui.t_PM_FPSView.value);
		Do("click b_RM_Menu", "wait 2", "click b_MUM_CustomGame", "click b_GS_Next", "click b_MS_Play", "wait 0.1");
		// The custom list is open for City, but joining Barn, a map 1 room, leaves the room and
		// loads scene 2 instead, with map 1 selected.
		Do("type in_CGR_RoomPrivateName Barn", "click b_CGR_JoinCustomGame", "wait 3");
		Assert.Null(PhotonNetwork.room);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Gui.mapSelected);
		Assert.True(Shown("panelCustomGame"));
	}
}
