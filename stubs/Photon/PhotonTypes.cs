// Stand-in for the Photon PUN client (an Asset-Store package): players, rooms, streams and the
// small types of its API.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	// A missing key reads as null.
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { return TryGetValue(key, out object v) ? v : null; }
			set { base[key] = value; }
		}
	}
}

public class PhotonPlayer
{
	public string name = string.Empty;
	public readonly ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public int ID { get; internal set; } = -1;

	// Merged into the player's properties.
	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
	{
		// Only the local table changes here; the real PUN call also sends the properties to the
		// server, so the room's other players receive them.
		foreach (KeyValuePair<object, object> p in propertiesToSet) customProperties[p.Key] = p.Value;
	}
}

public class RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	public bool visible = true, open = true;

	public string name { get; internal set; }
	public int maxPlayers { get; internal set; }
	public ExitGames.Client.Photon.Hashtable customProperties { get; internal set; }

	public int playerCount
	{
		get { return players.Count; }
	}
}

public class Room : RoomInfo
{
	internal string[] lobbyProperties;
	internal PhotonPlayer master;
	internal int lastID;
}

public enum PhotonTargets
{
	All,
	MasterClient
}

public enum DisconnectCause
{
	ExceptionOnConnect,
	TimeoutDisconnect
}

public class PhotonMessageInfo
{
	public readonly PhotonPlayer sender;

	public PhotonMessageInfo(PhotonPlayer sender)
	{
		this.sender = sender;
	}
}

public class PhotonStream
{
	readonly Queue<object> data;

	public PhotonStream(bool write, object[] incoming)
	{
		isWriting = write;
		data = new Queue<object>(incoming ?? new object[0]);
	}

	public bool isWriting { get; private set; }

	public void SendNext(object obj)
	{
		data.Enqueue(obj);
	}

	public object ReceiveNext()
	{
		return data.Dequeue();
	}
}
