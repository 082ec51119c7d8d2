// Stand-in for Unity's built-in components and assets: no physics, no rendering, no audio output; each keeps its state and sounds print their clip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Velocity changes at once by what Unity would add over one physics step (for Force,
			// force × fixedDeltaTime / mass); nothing in this stub then moves the body, unlike
			// Unity's simulation.
			velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += Change(torque, mode);
		}

		private Vector3 Change(Vector3 amount, ForceMode mode)
		{
			switch(mode)
			{
				case ForceMode.Force:
					return amount * Time.fixedDeltaTime / mass;
				case ForceMode.Acceleration:
					return amount * Time.fixedDeltaTime;
				case ForceMode.Impulse:
					return amount / mass;
				default:
					return amount;
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
	}

	public class Collision
	{
		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public Collider collider { get; private set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}
	}

	public struct ClothSphereColliderPair
	{
		public SphereCollider first;

		public ClothSphereColliderPair(SphereCollider a)
		{
			first = a;
		}
	}

	public class Cloth : Component
	{
		public ClothSphereColliderPair[] sphereColliders;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float minDistance = 1f;
		public bool isPlaying;

		public void Play()
		{
			// isPlaying stays true until Stop is called, whereas Unity's turns false when a
			// non-looping clip ends.
			isPlaying = true;
			Debug.Log("sound: " + (clip == null ? "" : clip.name));
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound: " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		private readonly Dictionary<string, KeyValuePair<string, float>> events = new Dictionary<string, KeyValuePair<string, float>>();

		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out bool value) && value;
		}

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			parameters[name] = value;
			if(value && !was && events.TryGetValue(name, out KeyValuePair<string, float> clipEvent))
			{
				Engine.StartCoroutine(gameObject, Engine.After(clipEvent.Value, 0f, () => gameObject.SendMessage(clipEvent.Key)), null, false);
			}
		}

		public void SetTrigger(string name)
		{
			// The trigger stays true here, while Unity resets a trigger once a transition uses it.
			parameters[name] = true;
		}

		// Host: in place of an animation clip, methodName is sent to the object delay seconds after the bool turns true.
		public void BindEvent(string parameter, string methodName, float delay)
		{
			events[parameter] = new KeyValuePair<string, float>(methodName, delay);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;
		private Dictionary<string, float> values = new Dictionary<string, float>();
		private HashSet<string> keywords = new HashSet<string>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			values = new Dictionary<string, float>(source.values);
			keywords = new HashSet<string>(source.keywords);
		}

		public void SetFloat(string name, float value)
		{
			values[name] = value;
		}

		public void SetInt(string name, int value)
		{
			values[name] = value;
		}

		public void EnableKeyword(string keyword)
		{
			keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			keywords.Remove(keyword);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		private bool instanced;

		// Like Unity's, the first read gives this renderer a copy of its own.
		public Material material
		{
			get
			{
				if(!instanced && sharedMaterial != null)
				{
					sharedMaterial = new Material(sharedMaterial);
					instanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = false;
			}
		}

		internal override void OnCloned()
		{
			instanced = false;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// Unity's Camera.main takes the first enabled Camera tagged MainCamera; this stub
				// does not check enabled.
				GameObject camera = GameObject.FindWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum BlendMode
	{
		SrcAlpha = 5,
		OneMinusSrcAlpha = 10
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach(Action call in listeners.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();

		internal override void OnCloned()
		{
			onClick = new Events.UnityEvent();
		}
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}
