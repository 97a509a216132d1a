// Stand-in for the Unity 4 engine's player loop and services (Time, Screen, Input, Application, Debug, GUI):
// only what the game's scripts, the host and the tests use. Engine itself is not an engine class: it is the frame loop
// that the host drives, one Step a frame, with the input the host feeds it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { A, D, Q, S, W, Z, Escape, Return, LeftShift, Mouse0 }

	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; }
		internal class Call { public MonoBehaviour owner; public string method; public double at; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Call> invokes = new List<Call>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static Action<int> buildLevel;
		internal static int frame, frameRate, level, nextLevel = -1;
		internal static double now { get { return frame / (double)frameRate; } }

		/// <summary>Live scene objects.</summary>
		public static IReadOnlyList<GameObject> objects { get { return scene; } }
		public static bool quit { get; internal set; }

		/// <summary>Starts a game at time 0 on the given level, which buildLevel makes, at this many frames a second.</summary>
		public static void Start(Action<int> buildLevel, int firstLevel, int frameRate = 60)
		{
			Engine.buildLevel = buildLevel;
			Engine.frameRate = frameRate;
			frame = 0;
			quit = false;
			nextLevel = -1;
			Input.Feed(new KeyCode[0], 0, 0);
			Load(firstLevel);
		}

		/// <summary>Takes the object out of the scene, as a template for Instantiate.</summary>
		public static void Prefab(GameObject template) { scene.Remove(template); }

		public static void Print(string what) { Console.WriteLine(FormattableString.Invariant($"{now:F2} {what}")); }

		/// <summary>One frame with these keys held and these raw mouse axes.</summary>
		public static void Step(ICollection<KeyCode> keys, float mouseX, float mouseY)
		{
			frame++;
			Input.Feed(keys, mouseX, mouseY);
			GameObject[] live = scene.ToArray();
			foreach (MonoBehaviour b in Behaviours(live))
				if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours(live))
				if (b.started) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.owner.gameObject.destroyed) routines.Remove(r);
				else if (now >= r.at - 1e-6) Advance(r);
			foreach (Call c in invokes.ToArray())
				if (c.owner.gameObject.destroyed) invokes.Remove(c);
				else if (now >= c.at - 1e-6) { invokes.Remove(c); Send(c.owner, c.method); }
			Physics();
			GUI.Begin();
			foreach (MonoBehaviour b in Behaviours(live))
				if (b.started) Send(b, "OnGUI");
			foreach (GameObject o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			if (nextLevel >= 0) { Load(nextLevel); nextLevel = -1; }
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] live)
		{
			foreach (GameObject o in live)
				for (int i = 0; i < o.components.Count && !o.destroyed; i++)
					if (o.components[i] is MonoBehaviour b) yield return b;
		}

		/// <summary>Calls the behaviour's method of that name, if it has one; what it throws is thrown on.</summary>
		static void Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m;
			if (!messages.TryGetValue((b.GetType(), name), out m))
				messages[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && !b.gameObject.destroyed) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Advance(Routine r)
		{
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = now + (wait != null ? wait.seconds : 1.0 / frameRate);
		}

		/// <summary>Velocities move their objects; then trigger messages for overlapping spheres where one has a Rigidbody.</summary>
		static void Physics()
		{
			List<Collider> colliders = new List<Collider>();
			List<bool> moving = new List<bool>();
			foreach (GameObject o in scene)
			{
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body != null) o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
				Collider c = o.GetComponent<Collider>();
				if (c != null) { colliders.Add(c); moving.Add(body != null); }
			}
			HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				if (!moving[i]) continue;
				Vector3 at = colliders[i].transform.position;
				for (int j = 0; j < colliders.Count; j++)
					if (j != i && !(moving[j] && j < i) && Vector3.Distance(at, colliders[j].transform.position) <= colliders[i].radius + colliders[j].radius)
						overlapping.Add((colliders[i], colliders[j]));
			}
			foreach ((Collider a, Collider b) in overlapping)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				foreach (MonoBehaviour m in Behaviours(new[] { a.gameObject })) Send(m, message, b);
				foreach (MonoBehaviour m in Behaviours(new[] { b.gameObject })) Send(m, message, a);
			}
			touching = overlapping;
		}

		internal static void Remove(GameObject o)
		{
			o.destroyed = true;
			scene.Remove(o);
		}

		static void Load(int n)
		{
			foreach (GameObject o in scene) o.destroyed = true;
			scene.Clear();
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			touching.Clear();
			level = n;
			Print("level " + n + " loaded");
			buildLevel(n);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get { return 1f / Engine.frameRate; } }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool showCursor = true;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static float mouseX, mouseY;

		internal static void Feed(ICollection<KeyCode> keys, float x, float y)
		{
			before = held;
			held = new HashSet<KeyCode>(keys);
			mouseX = x;
			mouseY = y;
		}

		/// <summary>By the key's name, such as "q".</summary>
		public static bool GetKey(string name) { KeyCode key; return Enum.TryParse(name, true, out key) && held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && held.Contains(KeyCode.Mouse0); }
		public static float GetAxisRaw(string axisName) { return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0; }

		/// <summary>The cursor stays at the centre of the screen.</summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.level; } }

		/// <summary>At the end of the frame the scene is emptied and the host builds level n.</summary>
		public static void LoadLevel(int index) { Engine.nextLevel = index; }

		public static void Quit() { Engine.quit = true; Engine.Print("quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message.ToString()); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GUIStyle { }

	/// <summary>Nothing is drawn: a texture that starts to be drawn is printed once.</summary>
	public static class GUI
	{
		static HashSet<Texture> drawn = new HashSet<Texture>(), drawnBefore = new HashSet<Texture>();
		public static Color color = Color.white;
		public static int depth;

		internal static void Begin()
		{
			color = Color.white;
			drawnBefore = drawn;
			drawn = new HashSet<Texture>();
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (drawn.Add(image) && !drawnBefore.Contains(image)) Engine.Print("drawn " + image.name);
		}
	}
}
