/*
 * Runs the rounds of a two-team Photon match from one scene-wide singleton. The singleton also
 * handles the camera view-distance settings and spectating. AddNewPlayer fills listPlayerInfo, and
 * SetDeath marks entries dead before CheckWhoAlive, on the master client, declares team 2 the
 * winner when no team 1 player is alive and team 1 when no team 2 player is alive. The repeating
 * ReductSeconds countdown ends in TimerOut, which gives the round to team 1. Respawn destroys
 * every player object, empties the list and hands the winner to NetworkRPC, and allowRespawn
 * blocks further rounds from ending for six seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public List<PlayerInfo> listPlayerInfo = new List<PlayerInfo>();

	public int gameState = 0;

	public GameObject gameJoystick, gameJoystick2;


	public AdvertissementManager adManager;

	public int gameMode = 0;
	public int FpsMode = 0;


	public bool FpsView = false;

	private float distanceView = 0;

	public TouchController topControl, fpsControl;

	public ParticleSystem psE;

	int idSpectate = 0;

	public GameObject lastSpecGo;

	public int timerMax = 270;

	/// <summary>
	/// Seconds left in the round. StartTimerCount reloads it from timerMax, and ReductSeconds
	/// lowers it once per second.
	/// </summary>
	int timer = 270;

	public int map = -1;

	public float sensitivy = 0.1f;
	/// <summary>
	/// Respawn clears this and AllowRespawnAfterDelay sets it again six seconds later, so a second
	/// win detected in that window does nothing.
	/// </summary>
	bool allowRespawn = true;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		psE.Stop();
		psE.Clear();
		psE.Play();

		ActiveJoystick(false);

		sensitivy = PlayerPrefs.GetFloat("Sensitivity", sensitivy);

		// A missing key reads as 0. For example, a saved 1 gives layer 13 a cull distance of 50
		// and a far clip plane of 75.
		distanceView = PlayerPrefs.GetFloat("DistanceView");

		// Only layer 13 gets its own cull distance; the zero entries make every other layer use
		// the far clip plane.
		float[] distances = new float[32];
		distances[13] = 30 + distanceView * 20;
		Camera.main.layerCullDistances = distances;

		Camera.main.farClipPlane = 55 + distanceView * 20;
	}

	public void SHAdsMob(bool show)
	{
		adManager.ShowBanner(show);
	}

	public void ChangeStateButton2(bool show)
	{
		fpsControl.GetZone(ControlGame.ZONE_ACTION).disableGui = show;
		topControl.GetZone(ControlGame.ZONE_ACTION).disableGui = show;
	}

	public void ChangeStateFpsView(bool show)
	{
		FpsView = show;
		CamShowWeapon.instance.ShowHideWeapon(show);
		GuiInteraction.instance.HSTexTarget(show);

		// Sky
		if(show)
		{
			// Layer 14 is drawn only while the first-person view is on.
			Camera.main.cullingMask |= 1 << 14;
			Debug.Log("Show sky");
		}
		else
		{
			Camera.main.cullingMask &= ~(1 << 14);
			Debug.Log("Hide sky");
		}
	}

	public void SaveSensitivity(float value)
	{
		PlayerPrefs.SetFloat("Sensitivity", value);
	}

	public void SaveCameraOption(float value, bool farIncrease)
	{
		// Stores the raw slider value; Start multiplies it by 20 the next time it loads.
		PlayerPrefs.SetFloat("DistanceView", value);
	}

	private void Update() {
	}

	// Timer
	void ReductSeconds()
	{
		if(timer > 0)
		{
			timer--;
			// Example: timer 125 gives minutes 2 and seconds 5, shown as "02:05".
			float minutes = Mathf.Floor(timer / 60);
			float seconds = Mathf.RoundToInt(timer % 60);

			GuiInteraction.instance.SetTimerText(string.Format("{0:00}:{1:00}", minutes, seconds));
		}
		else
		{
			TimerOut();
		}
	}

	public void StartTimerCount()
	{
		// Cancelling first keeps a restart from stacking two invokes, which would count down twice
		// per second.
		CancelInvoke("ReductSeconds");

		// Mode 1 rounds last 150 seconds and all others 240, overriding whatever timerMax held.
		if(gameMode == 1)
			timerMax = 150;
		else
			timerMax = 240;

		timer = timerMax;

		InvokeRepeating( "ReductSeconds", 1, 1);
	}

	public void ActiveJoystick(bool active)
	{
		gameJoystick.SetActive(active);
		gameJoystick2.SetActive(active);

		// The ad banner shows only while the joysticks are hidden.
		adManager.ShowBanner(!active);
	}

	public void AddNewPlayer(GameObject go, int team)
	{
		PlayerInfo ppi = new PlayerInfo();
		ppi.playerGO = go;
		ppi.alive = true;
		ppi.team = team;
		listPlayerInfo.Add(ppi);
	}

	public void RemovePlayerLeft()
	{
		for(int id = 0; id < listPlayerInfo.Count; id++)
		{
			// A destroyed GameObject compares as false here, so entries of players who left are
			// dropped. The id-- rechecks the element that shifts into the freed slot.
			if(!listPlayerInfo[id].playerGO)
			{
				listPlayerInfo[id].alive = false;
				listPlayerInfo.RemoveAt(id);
				id--;
			}
		}
	}

	public void SetDeath(GameObject go)
	{
		Debug.Log("Name for set death : " + go.name);

		// Only the first entry holding this object is marked dead.
		for(int id = 0; id < listPlayerInfo.Count; id++)
		{
			if (listPlayerInfo[id].playerGO == go)
			{
				Debug.Log(listPlayerInfo[id].playerGO.name);
				listPlayerInfo[id].alive = false;
				break;
			}
		}
		Debug.Log("FFS");
		CheckWhoAlive();
	}

	public void TimerOut()
	{
		if (PhotonNetwork.isMasterClient)
		{
			bool oneProp = false;

			for(int i = 0; i < listPlayerInfo.Count; i++)
			{
				if(listPlayerInfo[i].alive && listPlayerInfo[i].team == 1)
				{
					oneProp = true;
					break;
				}
			}

			CancelInvoke("ReductSeconds");

			// A timeout always counts as a team 1 win.
			Respawn(1);
		}
	}

	public void CheckWhoAlive()
	{
		if(PhotonNetwork.isMasterClient)
		{
			Debug.Log("Check who alive");

			int teamP = 0;
			int teamH = 0;

			for(int i = 0; i < listPlayerInfo.Count; i++)
			{
				if(listPlayerInfo[i].alive && listPlayerInfo[i].playerGO != null)
				{
					if(listPlayerInfo[i].team == 1)
					{
						teamP++;
					}

					if(listPlayerInfo[i].team == 2)
					{
						teamH++;
					}
				}
			}

			Debug.Log("TeamP : " + teamP + " TeamH : " + teamH);

			// Team 1 is checked first, so if both counts are zero, team 2 wins.
			if(teamP == 0)
			{
				Debug.Log("HunterWin");
				CancelInvoke("ReductSeconds");

				Respawn(2);
			}
			else if(teamH == 0)
			{
				Debug.Log("PropWin");
				CancelInvoke("ReductSeconds");

				Respawn(1);
			}
		}
	}

	public void Respawn(int whowin)
	{
		if(allowRespawn)
		{
			allowRespawn = false;

			// Destroy players
			for(int i = 0; i < listPlayerInfo.Count; i++)
			{
				// Team 1 objects are removed through HealthP and team 2 objects through Health.
				// Entries with any other team are cleared from the list without being destroyed.
				if(listPlayerInfo[i].playerGO != null)
				{
					if(listPlayerInfo[i].team == 1)
					{
						listPlayerInfo[i].playerGO.GetComponent<HealthP>().DestroyMe();
					}
					else if(listPlayerInfo[i].team == 2)
					{
						listPlayerInfo[i].playerGO.GetComponent<Health>().DestroyMe();
					}
				}
			}

			// After this the list is empty until AddNewPlayer registers players again.
			listPlayerInfo.Clear();

			NetworkRPC.instance.ChangeTeamForEveryone(whowin);
			StartCoroutine(AllowRespawnAfterDelay());
		}
	}

	IEnumerator AllowRespawnAfterDelay()
	{
		yield return new WaitForSeconds(6);

		allowRespawn = true;
	}

	public void Reset()
	{
		StartCoroutine( CReset() );
		adManager.ShowInterstitial();
	}

	/// <summary>
	/// The zero-second waits put each cleanup step on a later frame, after LeaveRoom has been
	/// called.
	/// </summary>
	IEnumerator CReset()
	{
		ActiveJoystick(false);
		CancelInvoke("ReductSeconds");

		// Clear all team
		Team.instance.ResetTeam();

		yield return new WaitForSeconds(1f);

		PhotonNetwork.LeaveRoom();

		yield return new WaitForSeconds(0);

		Team.instance.ResetTeam();

		yield return new WaitForSeconds(0);

		listPlayerInfo.Clear();

		yield return new WaitForSeconds(0);

		NetworkRPC.instance.Reset();

		yield return new WaitForSeconds(0);
		GuiInteraction.instance.ResetPlayerListAndReady();

		yield return new WaitForSeconds(0);

		GuiInteraction.instance.HSPanelHideScreen(false);
		GuiInteraction.instance.HSPanelListReadyPlayer(false);
		GuiInteraction.instance.HSPanelIGMenu(false);

		Debug.Log("State co " + PhotonNetwork.connected);

		// A client still connected to Photon returns to the multiplayer menu; a disconnected one
		// returns to the main menu.
		if(PhotonNetwork.connected)
		{
			GuiInteraction.instance.HSPanelMainMenu(false);
			GuiInteraction.instance.HSPanelMultiplayerMenu(true);
		}
		else
		{
			GuiInteraction.instance.HSPanelMultiplayerMenu(false);
			GuiInteraction.instance.HSPanelMainMenu(true);
		}
	}

	public void SpectTap()
	{
		// Players who left shorten the list, which may leave the cursor past its end.
		if(idSpectate >= listPlayerInfo.Count)
		{
			idSpectate = 0;
		}

		// Skips lastSpecGo so each tap moves to another player. Example with three entries,
		// idSpectate 1 and entry 1 watched: entry 1 is skipped, and entry 2 is the last index,
		// which sets idSpectate to 0. Entry 2 is then chosen, leaving idSpectate at 2.
		for(int i = idSpectate; i < listPlayerInfo.Count; i++)
		{
			if(i == listPlayerInfo.Count - 1)
			{
				Debug.Log("Id spec 0");
				idSpectate = 0;
			}

			if(listPlayerInfo[i].playerGO != null && listPlayerInfo[i].playerGO != lastSpecGo)
			{
				CamSpect.instance.player = listPlayerInfo[i].playerGO.transform;
				lastSpecGo = listPlayerInfo[i].playerGO;
				idSpectate = i;
				break;
			}
		}
	}

	public void Spectate(GameObject go)
	{
		GuiInteraction.instance.HSSpectateButton(true);
		Debug.Log("Spectate");

		// Watches the first entry whose object still exists and is not go.
		for(int i = 0; i < listPlayerInfo.Count; i++)
		{
			if(listPlayerInfo[i].playerGO != null && listPlayerInfo[i].playerGO != go)
			{
				Debug.Log("Spectate : " + listPlayerInfo[i].playerGO.name);

				CamSpect.instance.player = listPlayerInfo[i].playerGO.transform;
				lastSpecGo = listPlayerInfo[i].playerGO;

				idSpectate = i;
				break;
			}
		}
	}

	public void CheckLastConnected()
	{
		// Photon's player list includes the local player, so this fires when no one else remains
		// in the room.
		if(PhotonNetwork.playerList.Length <= 1)
		{
			GuiInteraction.instance.ShowMessageLastPlayer(true);
		}
	}

	public void MessageUpdateNext() {
	}

	public void ModifyDistanceView(float value) {
		// Uses the same scale as Start. Example: value 0.5 gives a layer 13 cull distance of 40
		// and a far clip plane of 65.
		distanceView = value * 20;

		float[] distances = new float[32];
		distances[13] = 30 + distanceView;
		Camera.main.layerCullDistances = distances;

		Camera.main.farClipPlane = 55 + distanceView;
	}

	public void CreateExplosionAtMe(Vector3 pos){
		// One shared particle system is moved, so a new explosion replaces any one still playing.
		psE.transform.position = pos;
		psE.Play();
	}
}

// Save info player
[System.Serializable]
public class PlayerInfo 
{
	public GameObject playerGO = null;
	/// <summary>
	/// Respawn and CheckWhoAlive act only on team 1 and team 2.
	/// </summary>
	public int team = 0;
	public bool alive = true;
}
