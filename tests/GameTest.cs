using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew through the example's scene, with no saved settings.
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Scene.Build();
	}

	protected static GuiInteraction Gui
	{
		get { return Scene.gui; }
	}

	protected static string Do(params string[] lines)
	{
		return string.Concat(lines.Select(Scene.Do));
	}

	protected static bool Shown(string name)
	{
		return Scene.Find(name).activeInHierarchy;
	}

	// Started, named Alice, connected: the multiplayer menu.
	protected static void Connect()
	{
		Do("wait 5", "type in_MM_Username Alice", "click b_MM_Multiplayer", "wait 0.2");
	}

	// Connected, then Play on the map (0 City) through matchmaking or the custom list (2).
	protected static void PlayMap(int map, bool custom = false)
	{
		Connect();
		Do(custom ? "click b_MUM_CustomGame" : "click b_MUM_Matchmaking", "click b_GS_Next");
		for (int i = 0; i < map; i++) Do("click b_MS_NextMap");
		Do("click b_MS_Play", "wait 2");
	}

	// Another player in the local player's room, in the ready list, ready when asked.
	protected static PhotonPlayer Join(string name, bool ready)
	{
		PhotonPlayer p = LoopbackService.AddPlayer(PhotonNetwork.room.name, name);
		LoopbackService.RPC(p, NetworkRPC.instance.myPV, "AskPlayerList");
		if (ready) LoopbackService.RPC(p, NetworkRPC.instance.myPV, "AskMasterForChangeMyReadyState");
		return p;
	}

	// A round on City: Alice (slot 0, hunter) with Bob (slot 1, prop) whose prop stands at propAt.
	protected static GameObject RoundWithBob(Vector3 propAt, string bobTeam = "1", string bobPrefab = "Prop")
	{
		PlayMap(0);
		PhotonPlayer bob = Join("Bob", true);
		bob.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "Team", bobTeam }, { "Vie", 1 }, { "Kill", 0 }, { "Death", 0 } });
		Do("click b_RM_Ready");
		return Remote(bob, bobPrefab, propAt);
	}

	// Bob joins and is ready; the first round times out and Alice, who hunted, is a prop in
	// the second, past the 6 s in which a round's end can't end another.
	protected static PhotonPlayer PropRound()
	{
		PlayMap(0);
		PhotonPlayer bob = Join("Bob", true);
		bob.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "Team", "2" }, { "Vie", 1 }, { "Kill", 0 }, { "Death", 0 } });
		Do("click b_RM_Ready", "wait 248");
		return bob;
	}

	// Another player's object, where its owner says it is.
	protected static GameObject Remote(PhotonPlayer owner, string prefab, Vector3 at)
	{
		GameObject go = PhotonNetwork.Instantiate(prefab, at, Quaternion.identity, 0);
		go.GetComponent<PhotonView>().ownerId = owner.ID;
		Do("wait 0.1");
		go.GetComponent<PhotonView>().Receive(at, Quaternion.identity, 0);
		return go;
	}

	protected static GameObject Mine()
	{
		return ControlGame.instance.player.gameObject;
	}
}
