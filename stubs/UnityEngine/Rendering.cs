// Stand-in for the Unity engine (UnityEngine): camera, renderer, particles and animation, as data.
// Nothing is drawn: the state is kept so that it can be read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
		public float[] layerCullDistances = new float[32];
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				// Unlike Unity, which picks the first enabled camera tagged MainCamera, this stub
				// returns the first active, enabled camera of any tag.
				foreach (Behaviour b in Host.behaviours)
					if (b is Camera c && c.isActiveAndEnabled) return c;
				return null;
			}
		}
	}

	public class Material : Object
	{
		public Material(string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public class AnimationState
	{
		public int layer;
		public float weight = 1;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		// Stops the other clips of the same layer.
		public bool Play(string animation)
		{
			AnimationState played = this[animation];
			foreach (AnimationState s in states.Values)
				if (s.layer == played.layer) s.playing = false;
			played.playing = true;
			return true;
		}

		public void Stop(string name)
		{
			this[name].playing = false;
		}

		public bool IsPlaying(string name)
		{
			return this[name].playing;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name)
		{
			return floats.TryGetValue(name, out float v) ? v : 0;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RPCAttribute : Attribute
	{
	}
}
