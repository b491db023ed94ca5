// Stand-in for the Photon cloud service: an in-process loopback service holding the rooms. The
// host's part: make it unreachable, add other players as data, act in their name, register prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LoopbackService
{
	internal static readonly List<Room> rooms = new List<Room>();
	internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
	static bool up = true;

	// Set false, a connected client loses its connection.
	public static bool reachable
	{
		get { return up; }
		set
		{
			up = value;
			if (!value && PhotonNetwork.connected) PhotonNetwork.Lose();
		}
	}

	public static void Reset()
	{
		rooms.Clear();
		prefabs.Clear();
		up = true;
		PhotonNetwork.player = new PhotonPlayer();
		PhotonNetwork.connected = false;
		PhotonNetwork.room = null;
	}

	public static void RegisterPrefab(string name, Func<GameObject> build)
	{
		prefabs[name] = build;
	}

	internal static Room Find(string name)
	{
		return rooms.Find(r => r.name == name);
	}

	internal static int CountPlayers()
	{
		int count = PhotonNetwork.connected ? 1 : 0;
		foreach (Room r in rooms)
			count += r.players.Count - (r.players.Contains(PhotonNetwork.player) ? 1 : 0);
		return count;
	}

	// An emptied room goes; a leaving master hands over to the next player.
	internal static void Leave(Room r, PhotonPlayer p)
	{
		r.players.Remove(p);
		if (r.master == p) r.master = r.players.Count > 0 ? r.players[0] : null;
		if (r.players.Count == 0) rooms.Remove(r);
	}

	// Another player joins the room of that name.
	public static PhotonPlayer AddPlayer(string roomName, string name)
	{
		Room r = Find(roomName);
		PhotonPlayer p = new PhotonPlayer { name = name, ID = ++r.lastID };
		r.players.Add(p);
		if (r.master == null) r.master = p;
		return p;
	}

	// Another player makes a room and is in it; every property is lobby-listed.
	public static Room AddRoom(string roomName, bool visible, string owner, ExitGames.Client.Photon.Hashtable properties)
	{
		Room r = new Room { name = roomName, visible = visible, maxPlayers = 6, customProperties = properties, lobbyProperties = new List<object>(properties.Keys).ConvertAll(k => k.ToString()).ToArray() };
		rooms.Add(r);
		AddPlayer(roomName, owner);
		return r;
	}

	// Another player leaves, its objects with it; the clients still in its room are told.
	public static void RemovePlayer(PhotonPlayer p)
	{
		Room r = rooms.Find(x => x.players.Contains(p));
		if (r == null) return;
		Leave(r, p);
		foreach (GameObject go in Host.Objects)
		{
			PhotonView view = go.GetComponent<PhotonView>();
			if (view != null && view.ownerId == p.ID) UnityEngine.Object.Destroy(go);
		}
		if (r == PhotonNetwork.room) Host.Later(() => Host.SendMessageToAll("OnPhotonPlayerDisconnected", p));
	}

	// An RPC sent by another player reaches this client.
	public static void RPC(PhotonPlayer sender, PhotonView view, string methodName, params object[] parameters)
	{
		view.Run(methodName, sender, parameters);
	}
}
