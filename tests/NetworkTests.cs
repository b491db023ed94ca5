/*
 * Checks the behaviour that depends on the network room and on app state: remote copies following
 * received updates, players leaving, pausing the app, ad banners and language fonts. Each test
 * sets up a round or a menu state through the GameTest helpers, drives it with Do commands or
 * loopback messages, and then reads back the scene and GUI state.
 */
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest
{
	[Fact]
	public void ObstacleBetweenCameraAndPlayerTurnsTransparentAndBack()
	{
		PlayMap(0);
		Do("click b_RM_Ready", "wait 0.6");
		Renderer wall = Scene.Find("Wall").GetComponent<Renderer>();
		// Right after the round starts, the wall between camera and player has its material
		// swapped; a second of sideways movement clears the line of sight and brings the original
		// material back.
		Assert.Equal("Transparent", wall.material.name);
		Do("stick 0 1 0", "wait 1", "stick 0", "wait 0.5");
		Assert.Equal("Wall material", wall.material.name);
	}

	[Fact]
	public void RemotePlayersFollowWhatTheirOwnerSendsAndAFallReturnsToSpawn()
	{
		GameObject bobs = RoundWithBob(new Vector3(0, 0, 20), "2", "Hunter");
		// Feeds one update as if the remote owner had sent position, rotation and state; after 3 s
		// the copy must be at z 30 and face +x, since a 90 degree yaw turns forward from +z to +x.
		bobs.GetComponent<PhotonView>().Receive(new Vector3(5, 0, 30), Quaternion.Euler(0, 90, 0), 2);
		Do("wait 3");
		Assert.Equal(30f, bobs.transform.position.z, 1);
		Assert.Equal(1f, bobs.transform.forward.x, 2);
		Assert.True(bobs.GetComponent<Animation>().IsPlaying("run"));
		Assert.False(bobs.GetComponent<Animation>().IsPlaying("idle"));
		// Dropping to y -80 counts as a fall, and within 0.1 s the player is put back on the first
		// hunter spawn point.
		Mine().transform.position = new Vector3(0, -80, 0);
		Do("wait 0.1");
		Assert.Equal(Team.instance.spawnHunter[0], Mine().transform.position);
	}

	[Fact]
	public void PlayerLeavingClearsTheRowTellsTheChatRechecksTheWinAndWarnsTheLastOne()
	{
		RoundWithBob(new Vector3(0, 0, 20));
		LoopbackService.RemovePlayer(PhotonNetwork.playerList[1]);
		Do("wait 0.1");
		Assert.Equal("", Gui.listPlayerReadyInfo[1].playerLabelUsername.text);
		Assert.False(Gui.listPlayerReadyInfo[1].playerInfoGroupGO.activeSelf);
		Assert.Contains("[FF5555]Bob has left the game", Gui.chat.lines);
		Assert.True(Gui.labelIGMLastPlayerConnected.enabled);
		// With the only other player gone, the win is re-checked and the hunters are given the
		// round once the wait is over.
		Do("wait 10.5");
		Assert.Equal("[FF5555] Hunter win", Gui.labelIGMWinMessage.text);
	}

	[Fact]
	public void AppPauseInARoomDisconnectsResetsAndReconnects()
	{
		PlayMap(0);
		Do("resume");
		Assert.NotNull(PhotonNetwork.room);
		// Pausing drops the room at once; 1.5 s later the client is connected again, on the
		// multiplayer menu with the ready panel hidden.
		Do("pause");
		Assert.Null(PhotonNetwork.room);
		Do("wait 1.5");
		Assert.True(PhotonNetwork.connected);
		Assert.True(Shown("panelMultiplayerMenu"));
		Assert.False(Shown("panelPlayerReady"));
	}

	[Fact]
	public void BannerShowsOutsidePlayAndHidesDuringIt()
	{
		AdmobVNTIS banner = Scene.Find("Ads").GetComponent<AdmobVNTIS>();
		Do("wait 5");
		Assert.True(banner.bannerShown);
		PlayMap(0);
		Assert.False(banner.bannerShown);
		Do("click b_RM_Ready");
		Assert.False(banner.bannerShown);
		Do("click b_IGM_Pause", "click b_PM_ReturnToMM", "wait 1.5");
		Assert.True(banner.bannerShown);
	}

	[Fact]
	public void FontsByLanguageNameEnglishOtherwise()
	{
		LocalizationFontMap fonts = LocalizationFontMap.instance;
		// Russian maps to its own font, and any other language, French here, falls back to the
		// English font.
		Do("wait 5", "click b_MM_Settings", "type inputLanguage Russian", "enter inputLanguage");
		Assert.Equal(fonts.russian, fonts.GetCurrentFont());
		Do("type inputLanguage French", "enter inputLanguage");
		Assert.Equal(fonts.english, fonts.GetCurrentFont());
	}
}
