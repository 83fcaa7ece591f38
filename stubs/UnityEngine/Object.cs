// Stand-in for the game engine's object model (UnityEngine): Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour. A destroyed object compares equal to null; Instantiate clones a hierarchy
// with serialized fields copied and references into it remapped. The frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => id;

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Clone(original, position, rotation);

		public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keptAcrossScenes = true;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) found.Add(go);
				else found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool prefabRoot;
		internal bool keptAcrossScenes;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool isPrefab => transform.root.gameObject.prefabRoot;
		internal bool inScene => !destroyed && !isPrefab;

		/// <summary>
		/// Only Awake runs for behaviours that become active, whereas Unity also calls OnEnable on
		/// activation and OnDisable on deactivation; neither is ever called here.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (!was && activeInHierarchy) Engine.Wake(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.Descendants()) t.gameObject.activeSelfFlag = value;
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.attachedTo = this;
			components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
				if (req.type != null && GetComponent(req.type) == null) AddComponent(req.type);
			if (!Engine.building && inScene && activeInHierarchy && c is MonoBehaviour mb) Engine.Awake(mb);
			return c;
		}

		public Component[] GetComponents() => components.Where(c => !c.destroyed).ToArray();
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T GetComponentInChildren<T>() => transform.ChildComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.ChildComponents<T>(includeInactive);

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.Trim('/').Split('/', 2);
				foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
				{
					Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
					if (t && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		/// <summary>
		/// The result of Engine.Message is ignored, so a name that no component handles passes
		/// silently, whereas Unity by default logs an error that the message has no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				Engine.Message(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject attachedTo;
		public GameObject gameObject => attachedTo;
		public Transform transform => attachedTo?.transform;
		public override string name { get => attachedTo ? attachedTo.name : base.name; set { if (attachedTo) attachedTo.name = value; else base.name = value; } }
		public Renderer renderer => attachedTo?.renderer;
		public Collider collider => attachedTo?.collider;
		public AudioSource audio => attachedTo?.audio;
		public Animation animation => attachedTo?.animation;
		public T GetComponent<T>() => attachedTo.GetComponent<T>();
		public T GetComponentInChildren<T>() => attachedTo.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => attachedTo.GetComponentsInChildren<T>(includeInactive);

		// Copies the engine-side state of a built-in component when a hierarchy is cloned.
		internal virtual void CopyFrom(Component source) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so switching it calls no OnEnable or OnDisable, whereas setting Unity's
		/// enabled property calls them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) =>
			Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null));
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			// World position and rotation are kept, but localScale is left unchanged, whereas
			// Unity also adjusts the local scale to keep the world scale.
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p; rotation = r;
			}
		}
		internal void SetParentLocal(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		internal IEnumerable<Transform> Descendants()
		{
			foreach (Transform c in children.ToList())
			{
				yield return c;
				foreach (Transform d in c.Descendants()) yield return d;
			}
		}

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 position
		{
			get => parentTransform == null ? localPosition
				: parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				Vector3 s = parentTransform.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		// Old engine call: turns about a local axis by an angle in radians.
		public void RotateAroundLocal(Vector3 axis, float angle) =>
			localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal T ChildComponent<T>() =>
			new[] { this }.Concat(Descendants()).Where(t => t.gameObject.activeInHierarchy)
				.Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
		internal T[] ChildComponents<T>(bool includeInactive) =>
			new[] { this }.Concat(Descendants()).Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.Where(c => !c.destroyed).OfType<T>()).ToArray();

		internal override void CopyFrom(Component source)
		{
			var s = (Transform)source;
			localPosition = s.localPosition; localRotation = s.localRotation; localScale = s.localScale;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.UI { }
