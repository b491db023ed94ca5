// Stand-in for the Photon PUN client's PhotonView (an Asset-Store package). One client: an RPC to
// All or MasterClient runs the named method on the view's object at once.
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	// The owner's player ID; 0 for a scene view, which is the master client's.
	public int ownerId;

	public bool isMine
	{
		get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (PhotonNetwork.room == null)
		{
			Debug.LogError("RPC " + methodName + " not sent: not in a room");
			return;
		}
		Run(methodName, PhotonNetwork.player, parameters);
	}

	// Runs the methods of that name marked [RPC]; a PhotonMessageInfo with the sender is appended
	// when the method takes one.
	internal void Run(string methodName, PhotonPlayer sender, object[] parameters)
	{
		foreach (Component c in gameObject.components.ToArray())
		{
			MethodInfo m = c is MonoBehaviour ? Host.Find(c.GetType(), methodName) : null;
			if (m == null || !m.IsDefined(typeof(RPCAttribute), false)) continue;
			object[] args = parameters;
			ParameterInfo[] p = m.GetParameters();
			if (p.Length > 0 && p[p.Length - 1].ParameterType == typeof(PhotonMessageInfo))
			{
				args = new object[parameters.Length + 1];
				parameters.CopyTo(args, 0);
				args[parameters.Length] = new PhotonMessageInfo(sender);
			}
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	// The host's part: what the owner sent arrives, read by OnPhotonSerializeView.
	public void Receive(params object[] values)
	{
		PhotonStream stream = new PhotonStream(false, values);
		foreach (Component c in gameObject.components.ToArray())
		{
			MethodInfo m = c is MonoBehaviour ? Host.Find(c.GetType(), "OnPhotonSerializeView") : null;
			if (m != null) m.Invoke(c, new object[] { stream, new PhotonMessageInfo(null) });
		}
	}
}
