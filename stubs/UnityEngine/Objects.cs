// A plain stand-in for the Unity engine: objects, their components and their transforms.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object =>
			(T)(Object)(original as GameObject).Copy(original.name + "(Clone)");

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform transform = (copy as GameObject).transform;
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}

		// The object and its children leave the scene at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add(obj as GameObject);
	}

	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;

		// The copy keeps the field values and belongs to the copied object.
		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		// Reaches private methods too, as Unity's messages do.
		internal void SendMessage(string methodName, params object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
			{
				Engine.scene.Add(this);
			}
		}

		// A prefab stays out of the scene, not found, updated or touched, until it is instantiated.
		public static GameObject CreatePrefab(string name) => new GameObject(name, false);

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(go => go.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(go => go.tag == tag).ToArray();

		internal GameObject Copy(string name)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.components.AddRange(components.Where(c => c != transform).Select(c => c.CopyTo(copy)));
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(child.name).transform.SetParent(copy.transform);
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: children don't follow their parent here, unlike Unity, where a child's
		/// world position moves with its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public void SetParent(Transform parent)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		public Transform FindChild(string name) => children.FirstOrDefault(child => child.name == name);

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
