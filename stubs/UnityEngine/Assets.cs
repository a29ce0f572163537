// Stand-in of the Unity engine (not Unity itself): audio, sprites, textures, materials and
// particles, with only the members that the game's files call. Nothing is heard or drawn.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public float pitch = 1;
		// The clip that PlayOneShot played last, so a run can see it.
		public AudioClip lastOneShot;
		bool playing;
		float startsAt;

		public bool isPlaying { get { return playing && Time.timeSinceLevelLoad >= startsAt; } }
		public void Play () { PlayDelayed (0); }
		public void PlayDelayed (float delay)
		{
			playing = true;
			startsAt = Time.timeSinceLevelLoad + delay;
		}
		public void Stop () { playing = false; }
		public void PlayOneShot (AudioClip clip) { lastOneShot = clip; }
	}
}
