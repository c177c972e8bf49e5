// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use. Audio and
// animation print what they play; physics bodies only hold their values.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }

		// Orthographic, one world unit a screen pixel, looking along +z.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10), new Vector3(0, 0, 1)); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return new Vector3(position.x, position.y, 0); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A box centred on its object's position, as large as its local scale.</summary>
	public class BoxCollider : Collider { }

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;

		public void Play() { Debug.Log(name + " plays " + (clip ? clip.name : "nothing") + (loop ? " in a loop" : "")); }
		public void PlayOneShot(AudioClip clip) { Debug.Log(name + " plays once " + (clip ? clip.name : "nothing")); }
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) { Debug.Log(name + " plays animation " + animation); }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Rect rect, textureRect;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			rect = textureRect = new Rect(0, 0, width, height);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
