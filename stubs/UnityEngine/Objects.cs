// Stand-in for the Unity 4 engine's objects and components: only what the game's scripts, the host and the tests use.
// Nothing is drawn or heard; what a player would see or hear is printed by Engine.Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Clones the whole object as "name(Clone)" and returns the clone's part of the original's kind.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component part in source.components)
			{
				if (part is Transform) continue;
				Component made = copy.AddComponent(part.GetType());
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(made, field.GetValue(part));
				Renderer renderer = made as Renderer;
				if (renderer != null) renderer.material = new Material { color = renderer.material.color };
			}
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }

		public static void DestroyImmediate(Object obj) { Engine.Remove((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		/// <summary>A new object is live in the scene, until the host makes it a prefab (Engine.Prefab).</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Component AddComponent(Type componentType)
		{
			Component part = (Component)Activator.CreateInstance(componentType, true);
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.Find(part => part.GetType().Name == type); }

		/// <summary>Live scene objects only.</summary>
		public static GameObject Find(string name) { return Engine.scene.Find(live => live.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion local = Quaternion.identity;
		Transform above;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Children follow their parent; setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return above; }
			set { Vector3 p = position; Quaternion r = rotation; above = value; position = p; rotation = r; }
		}

		public Vector3 position
		{
			get { return above == null ? localPosition : above.TransformPoint(localPosition); }
			set { localPosition = above == null ? value : above.InverseTransformPoint(value); }
		}

		public Quaternion localRotation
		{
			get { return local; }
			set { local = value.Normalised(); }
		}

		public Quaternion rotation
		{
			get { return above == null ? local : above.rotation * local; }
			set { localRotation = above == null ? value : Quaternion.Inverse(above.rotation) * value.Normalised(); }
		}

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPosition + local * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return above == null ? inParent : above.TransformPoint(inParent);
		}

		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(local) * ((above == null ? p : above.InverseTransformPoint(p)) - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		/// <summary>Along the object's own axes.</summary>
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

		/// <summary>Turns the forward axis (+z) toward the target, keeping the world's up; no turn when both are at one place.</summary>
		public void LookAt(Transform target)
		{
			Vector3 d = (target.position - position).normalized;
			if (d.magnitude == 0) return;
			rotation = Quaternion.Euler(new Vector3(-(float)Math.Asin(d.y) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0));
		}

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs to the first yield now, then goes on after each Update; it ends with its object.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			Engine.Advance(r);
		}

		/// <summary>Calls the method by name, private ones too, after the delay.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Engine.now + time }); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Texture : Object { }

	/// <summary>Nothing is drawn, so its pixels are not kept.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }

		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	/// <summary>A named, silent sound.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;

		public void Play() { Engine.Print(FormattableString.Invariant($"sound {gameObject.name} {clip?.name} pitch {pitch:F2}")); }
		public void PlayDelayed(float delay) { Engine.Print(FormattableString.Invariant($"sound {gameObject.name} {clip?.name} pitch {pitch:F2} after {delay:F2} s")); }
	}

	/// <summary>Moves its object by its velocity each frame.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A sphere trigger of the radius the scene gives.</summary>
	public class Collider : Component
	{
		public float radius;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;

		public void Play() { isPlaying = true; Engine.Print("particles " + gameObject.name + " played"); }
		public void Pause() { isPlaying = false; Engine.Print("particles " + gameObject.name + " paused"); }
		public void Clear() { }
	}

	/// <summary>A perspective camera with the engine's default 60 degrees of vertical field of view.</summary>
	public class Camera : Component
	{
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(30 * Mathf.Deg2Rad);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 ahead = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * ahead;
		}
	}

	public class GUITexture : Component
	{
		bool shown = true;
		public Rect pixelInset;
		public Color color;
		public Texture texture;

		public bool enabled
		{
			get { return shown; }
			set
			{
				if (value != shown) Engine.Print(gameObject.name + (value ? " shown " + color : " hidden"));
				shown = value;
			}
		}
	}
}
