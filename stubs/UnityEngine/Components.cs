// Stand-in for the Unity engine's components and assets (not the engine itself): there is no renderer,
// physics, animation or sound device, so each keeps only the state the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Bounds bounds;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		// One physics step of 0.02 s on a mass of 1
		public void AddForce(Vector2 force)
		{
			velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
		}
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return bools.TryGetValue(name, out bool value) && value;
		}

		// No state machine runs here to take the trigger
		public void SetTrigger(string name)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		// The one-shots played, as there is no sound device to hear them
		public readonly List<AudioClip> shots = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			shots.Add(clip);
		}
	}
}
