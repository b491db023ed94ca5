// Stand-in for the Photon PUN client (an Asset-Store package): its PhotonNetwork API over the
// in-process loopback service (LoopbackService.cs). Callbacks come on a later frame through the
// engine's message call, as the client delivers them.
using System;
using UnityEngine;

public static class PhotonNetwork
{
	public static PhotonPlayer player { get; internal set; } = new PhotonPlayer();
	public static bool connected { get; internal set; }
	public static Room room { get; internal set; }

	public static int countOfPlayers
	{
		get { return LoopbackService.CountPlayers(); }
	}

	public static PhotonPlayer[] playerList
	{
		get { return room == null ? new[] { player } : room.players.ToArray(); }
	}

	public static PhotonPlayer masterClient
	{
		get { return room == null ? null : room.master; }
	}

	public static bool isMasterClient
	{
		get { return room != null && room.master == player; }
	}

	static void Callback(string message, object argument = null)
	{
		Host.Later(() => Host.SendMessageToAll(message, argument));
	}

	public static void ConnectUsingSettings(string gameVersion)
	{
		if (!LoopbackService.reachable)
		{
			Callback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
			return;
		}
		connected = true;
		Callback("OnJoinedLobby");
	}

	public static void Disconnect()
	{
		LeaveRoom();
		connected = false;
	}

	// The host's part: the connection drops.
	internal static void Lose()
	{
		Disconnect();
		Callback("OnConnectionFail", DisconnectCause.TimeoutDisconnect);
	}

	static bool Ready(string operation)
	{
		if (connected && room == null) return true;
		Debug.LogError(operation + " refused: " + (connected ? "already in a room" : "not connected"));
		return false;
	}

	// An empty name gets a generated one.
	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, ExitGames.Client.Photon.Hashtable customRoomProperties, string[] propsToListInLobby)
	{
		if (!Ready("CreateRoom")) return;
		if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString("N");
		Host.Later(() =>
		{
			if (LoopbackService.Find(roomName) != null)
			{
				Host.SendMessageToAll("OnPhotonCreateRoomFailed");
				return;
			}
			Room r = new Room { name = roomName, visible = isVisible, open = isOpen, maxPlayers = maxPlayers, lobbyProperties = propsToListInLobby };
			r.customProperties = new ExitGames.Client.Photon.Hashtable();
			foreach (var p in customRoomProperties) r.customProperties[p.Key] = p.Value;
			LoopbackService.rooms.Add(r);
			Enter(r);
		});
	}

	// A missing, closed or full room fails.
	public static void JoinRoom(string roomName)
	{
		if (!Ready("JoinRoom")) return;
		Host.Later(() =>
		{
			Room r = LoopbackService.Find(roomName);
			if (r == null || !r.open || r.playerCount >= r.maxPlayers) Host.SendMessageToAll("OnPhotonJoinRoomFailed");
			else Enter(r);
		});
	}

	// An open, visible room with room for one more, whose properties hold every expected one.
	public static void JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, int expectedMaxPlayers)
	{
		if (!Ready("JoinRandomRoom")) return;
		Host.Later(() =>
		{
			foreach (Room r in LoopbackService.rooms)
			{
				bool fits = r.open && r.visible && r.playerCount < r.maxPlayers && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers);
				foreach (var p in expectedCustomRoomProperties)
					fits &= Equals(r.customProperties[p.Key], p.Value);
				if (fits)
				{
					Enter(r);
					return;
				}
			}
			Host.SendMessageToAll("OnPhotonRandomJoinFailed");
		});
	}

	static void Enter(Room r)
	{
		player.ID = ++r.lastID;
		r.players.Add(player);
		if (r.master == null) r.master = player;
		room = r;
		Host.SendMessageToAll("OnJoinedRoom");
	}

	public static void LeaveRoom()
	{
		if (room == null) return;
		LoopbackService.Leave(room, player);
		room = null;
		player.ID = -1;
	}

	// The visible rooms, their properties holding only the lobby-listed names.
	public static RoomInfo[] GetRoomList()
	{
		var list = new System.Collections.Generic.List<RoomInfo>();
		foreach (Room r in LoopbackService.rooms)
		{
			if (!r.visible) continue;
			RoomInfo info = new RoomInfo { name = r.name, visible = r.visible, open = r.open, maxPlayers = r.maxPlayers };
			info.customProperties = new ExitGames.Client.Photon.Hashtable();
			foreach (string key in r.lobbyProperties ?? new string[0])
				if (r.customProperties.ContainsKey(key)) info.customProperties[key] = r.customProperties[key];
			info.players.AddRange(r.players);
			list.Add(info);
		}
		return list.ToArray();
	}

	public static void SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (room != null) room.master = masterClientPlayer;
	}

	// Builds the object with the builder that the host registered under that name; the local player owns it.
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		GameObject go = LoopbackService.prefabs[prefabName]();
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.GetComponent<PhotonView>().ownerId = player.ID;
		return go;
	}

	public static void Destroy(GameObject targetGo)
	{
		UnityEngine.Object.Destroy(targetGo);
	}
}
