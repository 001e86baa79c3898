// A plain stand-in for the Unity engine: the frame loop, time, input, the log and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The host's one call: RunFrame runs a frame in the order of Unity's player loop.
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		internal static List<GameObject> Active() => scene.Where(go => go.activeInHierarchy).ToList();
		static IEnumerable<T> Active<T>() => Active().SelectMany(go => go.components.OfType<T>());

		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && scene.Contains(b.gameObject)))
			{
				behaviour.started = true;
				behaviour.SendMessage("Start");
			}
			foreach (Rigidbody2D body in Active<Rigidbody2D>())
			{
				body.position += body.velocity * deltaTime;
			}
			Touch();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => scene.Contains(b.gameObject)))
			{
				behaviour.SendMessage("Update");
			}
			Render();
			foreach (GameObject go in doomed)
			{
				Remove(go);
			}
			doomed.Clear();
			Input.buttonsDown.Clear();
		}

		// OnTriggerEnter2D goes to both objects when two colliders begin to overlap.
		static void Touch()
		{
			List<CircleCollider2D> colliders = Active<CircleCollider2D>().ToList();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					(CircleCollider2D a, CircleCollider2D b) = (colliders[i], colliders[j]);
					if (Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						Send(a.gameObject, "OnTriggerEnter2D", b);
						Send(b.gameObject, "OnTriggerEnter2D", a);
					}
				}
			}
			touching = now;
		}

		// OnBecameInvisible goes to an object whose sprite no camera sees any more.
		static void Render()
		{
			List<Camera> cameras = Active<Camera>().ToList();
			foreach (SpriteRenderer renderer in Active<SpriteRenderer>())
			{
				bool seen = cameras.Any(camera => camera.Sees(renderer.transform.position));
				if (renderer.isVisible && !seen)
				{
					Send(renderer.gameObject, "OnBecameInvisible");
				}
				renderer.isVisible = seen;
			}
		}

		static void Send(GameObject go, string methodName, params object[] args)
		{
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.SendMessage(methodName, args);
			}
		}

		static void Remove(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform.children)
			{
				Remove(child.gameObject);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		S,
		W
	}

	// The host sets what the player holds and points at; a button press lasts one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static void PressButton(string buttonName) => buttonsDown.Add(buttonName);

		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		// Clears the scene; what the new one holds is the host's part.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.scene.Clear();
		}
	}
}
