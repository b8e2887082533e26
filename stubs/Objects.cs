// Stand-in of the Unity engine (not the engine itself): objects, components, the transform hierarchy
// and the behaviours that the game's scripts derive from.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		internal virtual bool Dead => destroyed;
		public virtual string name { get; set; }

		static bool Gone(Object o) => ReferenceEquals(o, null) || o.Dead;
		/// <summary>A destroyed object compares equal to null and tests false, as the engine's do.</summary>
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);

		/// <summary>Clones the object with its children and components (fields copied) and wakes it.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake(clone);
			return original is Component c ? clone.components[source.components.IndexOf(c)] : clone;
		}

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A component type that derives from Transform takes the transform's place.</summary>
		public GameObject(string name = "GameObject", params Type[] components)
		{
			this.name = name;
			Type t = Array.Find(components, c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
			transform = (Transform)Add(t);
			foreach (Type c in components)
				if (c != t) Add(c);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		Component Add(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default;
		}

		/// <summary>Looks on this object and its children, active ones only.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		internal GameObject Clone(Transform parent)
		{
			var clone = new GameObject(name, transform.GetType()) { tag = tag, activeSelf = activeSelf };
			clone.transform.parentT = parent;
			parent?.children.Add(clone.transform);
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component copy = c.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in transform)
				child.gameObject.Clone(clone.transform);
			return clone;
		}

		static GameObject First(Predicate<GameObject> match) => Engine.objects.Find(g => g.activeInHierarchy && match(g));
		/// <summary>
		/// Matches the whole name only, whereas Unity's GameObject.Find also reads a name holding a
		/// slash as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => First(g => g.name == name);
		/// <summary>
		/// There is no list of defined tags, so an unknown tag gives null here and an empty array
		/// below, whereas Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => First(g => g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public bool enabled = true;
		internal override bool Dead => destroyed || gameObject.destroyed;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		/// <summary>
		/// This is a plain member copy, so a field that points into the cloned hierarchy still
		/// points at the original and lists are shared. Unity's Instantiate copies serialized
		/// fields and points such references at the clones.
		/// </summary>
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentT; set => SetParent(value); }

		/// <summary>Keeps the world position and rotation.</summary>
		public void SetParent(Transform p)
		{
			// localScale stays as it is, whereas Unity's SetParent also changes it to keep the
			// world scale.
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => children.Count;
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		/// <summary>
		/// Searches direct children only, whereas Unity's Transform.Find also takes a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string n) => children.Find(c => c.name == n);

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 localEulerAngles => localRotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? q : parentT.TransformPoint(q);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		public void Rotate(Vector3 eulers) => localRotation = (localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z)).normalized;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
