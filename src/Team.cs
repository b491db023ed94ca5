/*
 * Keeps the local player's team and one spawn point per map, writes the player's Photon custom
 * properties, and spawns the networked Prop or Hunter before handing it to ControlGame and
 * switching the controls for that side. SetTeam has to run before SpawnPlayer, because the prefab
 * name and the spawn point both follow team.
 */
using UnityEngine;

public class Team : MonoBehaviour {
	public static Team instance;
	// The local player's team: 1 prop, 2 hunter, 0 none.
	public int team;
	// One spawn point a map, indexed by GameManager.map.
	public Vector3[] spawnProp = { new Vector3(0, 0, 0), new Vector3(237, 0, 105), new Vector3(212, 0, 236) };
	public Vector3[] spawnHunter = { new Vector3(0, 0, 10), new Vector3(237, 0, 115), new Vector3(212, 0, 246) };

	private GameObject myPlayer;

	void Awake () {
		instance = this;
	}

	public void SetTeam(int slot){
		// Even ready slots hunt, odd ones hide.
		team = (slot % 2 == 0) ? 2 : 1;
		ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
		properties.Add("Team", team);
		properties.Add("Vie", 1);
		properties.Add("Kill", 0);
		properties.Add("Death", 0);
		PhotonNetwork.player.SetCustomProperties(properties);
	}

	public void SpawnPlayer(){
		// Any team other than 2, including 0, spawns a Prop.
		myPlayer = PhotonNetwork.Instantiate(team == 2 ? "Hunter" : "Prop", GetPosSpawn(), Quaternion.identity, 0);
		ControlGame.instance.player = myPlayer.GetComponent<ControlPlayer>();
		ControlGame.instance.ControlGameInit();

		GuiInteraction.instance.HSSpectateButton(false);
		GameManager.instance.ActiveJoystick(true);
		// The action button (explode) is the props' only.
		GameManager.instance.ChangeStateButton2(team == 2);
		GameManager.instance.ChangeStateFpsView(GameManager.instance.FpsMode == 1 && team == 2);
		GameManager.instance.StartTimerCount();

		SetProperty("Vie", 1);
	}

	public void ChangeTeam(){
		// A team of 0 becomes 2 here, because only 2 maps to 1.
		team = (team == 2) ? 1 : 2;
		SetProperty("Team", team);
		SpawnPlayer();
	}

	public void ResetTeam(){
		if(myPlayer){
			PhotonNetwork.Destroy(myPlayer);
		}
		// The player's custom properties are left as they were.
		team = 0;
	}

	public Vector3 GetPosSpawn(){
		if(team == 2){
			// A map index above 2 is out of range for both arrays and throws.
			return spawnHunter[GameManager.instance.map];
		}
		return spawnProp[GameManager.instance.map];
	}

	void SetProperty(string key, object value){
		ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
		properties.Add(key, value);
		PhotonNetwork.player.SetCustomProperties(properties);
	}
}
