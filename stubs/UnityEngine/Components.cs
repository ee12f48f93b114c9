// Stand-in for the Unity engine's built-in components: Camera, Animator, audio, sprites and renderers, and 2D physics
// (Rigidbody2D, Collider2D, Collision2D, Physics2D, HingeJoint2D). There is no physics simulation: a Rigidbody2D only
// moves by its velocity, and collisions are delivered by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Orthographic; screen points follow from its position, orthographicSize and the Screen size.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>Every clip is a one-second blank placeholder: normalizedTime grows by 1 a second while enabled.</summary>
	public class Animator : Behaviour
	{
		string state = "";
		internal float normalizedTime;

		/// <summary>Host side: the state last played ("" for the default one).</summary>
		public string PlayingState { get { return state; } }

		public void Play(string stateName) { state = stateName; normalizedTime = 0; }
		public void Play(int stateNameHash) { Play(stateNameHash.ToString()); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.normalizedTime = normalizedTime;
			return info;
		}
	}

	public class AudioClip : Object { }

	/// <summary>Play and PlayOneShot record what was played; volume is kept within 0..1.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[SerializeField] float volumeLevel = 1f;
		readonly List<AudioClip> played = new List<AudioClip>();

		public float volume { get { return volumeLevel; } set { volumeLevel = value < 0 ? 0 : value > 1 ? 1 : value; } }

		/// <summary>Host side: every clip played, in order.</summary>
		public List<AudioClip> Played { get { return played; } }

		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class AudioListener : Behaviour { }

	public class Texture2D : Object
	{
		public readonly int width;
		public readonly int height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			return s;
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }

	/// <summary>Moves by its velocity each frame; AddForce adds force / mass x 0.02 s to the velocity.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;

		public void AddForce(Vector2 force) { velocity += force / mass * 0.02f; }
	}

	public class Collider2D : Behaviour { }

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	/// <summary>What one object of a collision is told of the other.</summary>
	public class Collision2D
	{
		public readonly Collider2D collider;
		public readonly ContactPoint2D[] contacts;

		public Collision2D(Collider2D other, Vector2 normal)
		{
			collider = other;
			ContactPoint2D contact = new ContactPoint2D();
			contact.normal = normal;
			contacts = new ContactPoint2D[] { contact };
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public static class Physics2D
	{
		static readonly List<Collider2D[]> ignored = new List<Collider2D[]>();

		/// <summary>Active colliders whose position lies within the radius.</summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in (Collider2D[])Object.FindObjectsOfType(typeof(Collider2D)))
				if (c.enabled && ((Vector2)c.transform.position - point).magnitude <= radius) found.Add(c);
			return found.ToArray();
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { IgnoreCollision(collider1, collider2, true); }

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			ignored.RemoveAll(p => IsPair(p, collider1, collider2));
			if (ignore) ignored.Add(new Collider2D[] { collider1, collider2 });
		}

		/// <summary>Host side: whether the pair was told to ignore each other.</summary>
		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			return ignored.Exists(p => IsPair(p, collider1, collider2));
		}

		static bool IsPair(Collider2D[] pair, Collider2D a, Collider2D b) { return (pair[0] == a && pair[1] == b) || (pair[0] == b && pair[1] == a); }

		internal static void Clear() { ignored.Clear(); }
	}
}
