// Stand-in for Unity's engine (UnityEngine): the components the scripts drive, kept as state (sound, camera,
// animation, particles, renderers). Nothing is heard or drawn. Plain code, not Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool isPlaying;
		/// <summary>Every clip started here, one-shots included, in order.</summary>
		[NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { isPlaying = true; played.Add(clip); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.camera != null && go.camera.enabled) return go.camera;
				return null;
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		/// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z), w = h * Screen.width / Screen.height;
			return new Vector3((p.x / w + 1) / 2 * Screen.width, (p.y / h + 1) / 2 * Screen.height, p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * Screen.width / Screen.height;
			Vector3 p = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public sealed class AnimationState
	{
		public float speed = 1;
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>The clip that Play uses when given no name.</summary>
		public string clip = string.Empty;
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}
		public bool Play() { return Play(clip); }
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name, float fadeLength) { playing = name; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public sealed class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public Vector3 worldVelocity;
		/// <summary>How many bursts Emit() has fired.</summary>
		public int bursts;
		public void Emit() { bursts++; }
	}

	public class Renderer : Behaviour { }

	public sealed class MeshRenderer : Renderer { }

	public sealed class TrailRenderer : Renderer
	{
		public float startWidth, endWidth;
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>Draws nothing.</summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
