// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with its coroutines and repeating invokes.
// Not the engine: the host's frame loop (Host.cs) steps them in simulated time.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Routine> routines = new List<Routine>();
		internal readonly List<Repeat> repeats = new List<Repeat>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Begin((IEnumerator)Host.Find(GetType(), methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.name == methodName);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			repeats.Add(new Repeat { name = methodName, method = Host.Find(GetType(), methodName), next = Host.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			repeats.RemoveAll(r => r.name == methodName);
		}

		// As in the engine, a coroutine runs at once up to its first yield.
		Coroutine Begin(IEnumerator e, string methodName)
		{
			Routine r = new Routine { e = e, name = methodName };
			if (r.Step()) routines.Add(r);
			return new Coroutine();
		}

		// The host's part: one frame of this behaviour's coroutines and invokes.
		internal void StepRoutines()
		{
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && !r.Step()) routines.Remove(r);
			foreach (Repeat r in repeats.ToArray())
			{
				if (!repeats.Contains(r) || Host.now + 1e-6 < r.next) continue;
				r.next += r.rate;
				Host.Invoke(r.method, this, null);
			}
		}
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	internal class Routine
	{
		public IEnumerator e;
		public string name;
		double until;
		AsyncOperation op;

		// Returns false once the coroutine has ended.
		public bool Step()
		{
			if (op != null && !op.isDone || Host.now + 1e-6 < until) return true;
			op = null;
			if (!e.MoveNext()) return false;
			if (e.Current is WaitForSeconds w) until = Host.now + w.seconds;
			op = e.Current as AsyncOperation;
			return true;
		}
	}

	internal class Repeat
	{
		public string name;
		public MethodInfo method;
		public double next;
		public float rate;
	}
}
