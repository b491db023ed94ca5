/*
 * Exercises in-round controls and camera settings: the pause menu sensitivity, first-person view,
 * view distance, stick movement and spectating after death. Stick 0 moves the player and stick 1
 * aims or fires, and a bare "stick n" releases that stick. Values are checked both live and after
 * a scene rebuild where the setting must be saved.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void PauseMenuSensitivityIsLiveSavedOnBackAndReturnsToMenu()
	{
		PlayMap(0);
		Do("click b_RM_Ready", "click b_IGM_Pause");
		Assert.True(Shown("panelPauseMenu"));
		// 0.1 is the starting sensitivity when nothing has been saved yet.
		Assert.Equal(0.1f, GameManager.instance.sensitivy);
		Do("type sliderSensitivity 0.4", "enter sliderSensitivity");
		Assert.Equal(0.4f, GameManager.instance.sensitivy);
		// The slider changes the live value at once, but the saved key stays 0 until the pause
		// menu is closed with Back.
		Assert.Equal(0f, PlayerPrefs.GetFloat("Sensitivity"));
		Do("click b_PM_Back");
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("Sensitivity"));
		Do("click b_IGM_Pause", "click b_PM_ReturnToMM", "wait 1.5");
		Assert.Null(PhotonNetwork.room);
		Assert.True(Shown("panelMultiplayerMenu"));
		Assert.False(Shown("panelIGMenu"));
	}

	[Fact]
	public void FirstPersonViewGivesHuntersWeaponCrosshairSkyAndShotEffects()
	{
		Connect();
		Do("type t_PM_FPSView true", "click b_MUM_Matchmaking", "click b_GS_Next", "click b_MS_Play", "wait 0.5", "click b_RM_Ready");
		// The first-person toggle is carried into the room as the View property set to 1.
		Assert.Equal(1, PhotonNetwork.room.customProperties["View"]);
		Assert.True(Shown("Weapon view"));
		Assert.True(Shown("texTarget"));
		// Bit 14 of the main camera culling mask must be set in this view, so that layer is drawn.
		Assert.NotEqual(0, Camera.main.cullingMask & 1 << 14);
		Do("stick 1 0 1", "wait 0.1");
		// Holding the aim stick forward fires: one particle in the weapon view, the muzzle effect
		// and the fire animation all start.
		Assert.Equal(1, CamShowWeapon.instance.partE1.particleCount);
		Assert.True(Mine().GetComponent<Weapon>().muzzle.isPlaying);
		Assert.True(Mine().GetComponent<Animation>().IsPlaying("fire"));
		Do("stick 1", "click b_IGM_Pause", "type sliderSensitivity 0.5", "enter sliderSensitivity", "click b_PM_Back");
		Vector3 facing = Mine().transform.forward;
		Do("stick 1 1 0", "wait 1", "stick 1");
		// With sensitivity 0.5, one second of sideways aim must turn the player by about 45
		// degrees, since cos 45° is about 0.707.
		Assert.Equal(0.707f, Vector3.Dot(facing, Mine().transform.forward), 2);
	}

	[Fact]
	public void ViewDistanceSetsCullingAndIsUsedAtTheNextStart()
	{
		Do("wait 5", "click b_MM_Settings", "type sliderDistanceView 0.5", "enter sliderDistanceView");
		// A slider value of 0.5 gives layer 13 a cull distance of 40 and a far clip plane of 65,
		// and the same values come back after a rebuild.
		Assert.Equal(40f, Camera.main.layerCullDistances[13]);
		Assert.Equal(65f, Camera.main.farClipPlane);
		Scene.Build();
		Do("wait 0.1");
		Assert.Equal(40f, Camera.main.layerCullDistances[13]);
		Assert.Equal(65f, Camera.main.farClipPlane);
	}

	[Fact]
	public void SticksMoveWithStateTurnAndTheCameraFollows()
	{
		PlayMap(0);
		Do("click b_RM_Ready", "wait 0.1");
		Vector3 offset = Camera.main.transform.position - Mine().transform.position;
		MovementNetwork mn = Mine().GetComponent<MovementNetwork>();
		Do("stick 0 0 0.5", "wait 1");
		// Half stick gives state 1 and full stick state 2, and the positions reached after each
		// second are checked to one decimal place.
		Assert.Equal(1, mn.state);
		Assert.Equal(13f, Mine().transform.position.z, 1);
		Do("stick 0 1 0", "wait 1");
		Assert.Equal(2, mn.state);
		Assert.Equal(6f, Mine().transform.position.x, 1);
		Do("stick 0", "stick 1 1 0", "wait 0.1", "stick 1");
		// Releasing the move stick returns to state 0, a short push on the aim stick turns the
		// player to face +x at once, and the camera keeps its offset throughout.
		Assert.Equal(0, mn.state);
		Assert.Equal(1f, Mine().transform.forward.x, 3);
		Assert.Equal(offset, Camera.main.transform.position - Mine().transform.position);
	}

	[Fact]
	public void AfterDeathTheCameraOrbitsALivingPlayerCyclesAndZoomIsClampedAndSmoothed()
	{
		PlayMap(0);
		PhotonPlayer bob = Join("Bob", true), carol = Join("Carol", true), dave = Join("Dave", true);
		Do("click b_RM_Ready");
		Transform bobs = Remote(bob, "Hunter", new Vector3(5, 0, 10)).transform;
		Transform carols = Remote(carol, "Prop", new Vector3(-5, 0, 20)).transform;
		Remote(dave, "Prop", new Vector3(0, 0, 30));
		// Firing backwards for 10 s drains the local player's own health, after which the spectate
		// button replaces the joystick.
		Do("stick 1 0 -1", "wait 10", "stick 1", "wait 0.1");
		Assert.True(Shown("b_IGM_Spectate"));
		Assert.False(Shown("Joystick"));
		// The first target is the first living player in join order, and the camera orbits 4 to 11
		// units away from it.
		Assert.Equal(bobs, CamSpect.instance.player);
		Assert.InRange(Vector3.Distance(Camera.main.transform.position, bobs.position), 4, 11);
		Do("click b_IGM_Spectate", "wait 0.1");
		Assert.Equal(carols, CamSpect.instance.player);
		Assert.InRange(Vector3.Distance(Camera.main.transform.position, carols.position), 4, 11);
		// Watching Dave, the last in the list, who then leaves: the next tap goes back to Bob.
		Do("click b_IGM_Spectate");
		LoopbackService.RemovePlayer(dave);
		Do("wait 0.1", "click b_IGM_Spectate");
		Assert.Equal(bobs, CamSpect.instance.player);
		// A zoom of 3 is clamped to 1 at once, while the field of view eases toward 60: only
		// partway there after 0.05 s, within 0.1 of it after 2 s.
		CamSpect.instance.camZoom = 3;
		Do("wait 0.05");
		Assert.Equal(1f, CamSpect.instance.camZoom);
		Assert.InRange(Camera.main.fieldOfView, 55.01f, 59.9f);
		Do("wait 2");
		Assert.Equal(60f, Camera.main.fieldOfView, 1);
	}
}
