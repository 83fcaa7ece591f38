// Stand-in for the game engine's runtime (UnityEngine): the object list of the loaded scene, scene loads,
// the frame loop (Awake, Start, Update, coroutines, LateUpdate, deferred Destroy), cloning for
// Instantiate, messages by name, and the printed output. The host program (example/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
		internal static bool building;
		static string pendingLoad;
		static readonly object printLock = new object();

		/// <summary>Where printed events go (log:, open-url:, scene:, android:, video:, audio:, quit).</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Builds a scene by name in code; returns false for a scene that is not built yet.</summary>
		public static Func<string, bool> SceneBuilder = name => false;
		/// <summary>Scene names by build index.</summary>
		public static string[] Levels = { "PreDownload", "MainMenu" };
		public static string CurrentScene { get; private set; } = "";
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void Print(string line)
		{
			lock (printLock) Out.WriteLine(line);
		}

		/// <summary>Forgets every object, coroutine and input state (a fresh start of the program).</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); pendingDestroy.Clear(); pendingOperations.Clear();
			pendingLoad = null; building = false; CurrentScene = ""; FrameCount = 0; QuitRequested = false;
			Time.time = 0; Input.Reset(); Screen.orientation = ScreenOrientation.Portrait;
		}

		/// <summary>Marks a host-made object as a prefab: a template outside the scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefabRoot = true;
			return go;
		}

		internal static List<GameObject> SceneObjects() => objects.Where(g => g.inScene).ToList();
		/// <summary>The objects of the loaded scene that have no parent, in creation order.</summary>
		public static List<GameObject> Roots() => objects.Where(g => g.inScene && g.transform.parent == null).ToList();

		internal static void RequestLoad(string name) => pendingLoad = name;
		internal static string LevelName(int index) => index >= 0 && index < Levels.Length ? Levels[index] : index.ToString();

		/// <summary>Destroys every object not kept across scenes and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.keptAcrossScenes && !go.prefabRoot) DestroyNow(go);
			CurrentScene = name;
			Print("scene: " + name);
			building = true;
			bool built;
			try { built = SceneBuilder(name); }
			finally { building = false; }
			if (!built) Print("scene: " + name + " is not built yet");
			foreach (GameObject go in SceneObjects()) if (go.activeInHierarchy) Wake(go);
			// Every pending async load finishes as soon as the scene is built, with
			// allowSceneActivation ignored, whereas Unity spreads an async load over several
			// frames.
			foreach (AsyncOperation op in pendingOperations) op.isDone = true;
			pendingOperations.Clear();
		}

		/// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, deferred destroys, a requested load.</summary>
		public static void Frame()
		{
			FrameCount++;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (!b.awoken) Awake(b);
				if (!b.started && Live(b))
				{
					b.started = true;
					if (Call(b, "Start", null) is IEnumerator routine) StartCoroutine(b, routine);
				}
			}
			foreach (MonoBehaviour b in LiveBehaviours()) if (Live(b)) Call(b, "Update", null);
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!co.owner.destroyed && (co.owner.gameObject == null || co.owner.gameObject.activeInHierarchy)) Step(co);
				else co.done = true;
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in LiveBehaviours()) if (Live(b)) Call(b, "LateUpdate", null);
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		static List<MonoBehaviour> LiveBehaviours() =>
			SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => !b.destroyed && b.enabled).ToList();

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene) return;
			foreach (Transform t in new[] { go.transform }.Concat(go.transform.Descendants()))
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Awake(b);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a method by name (public or private) with no argument or one; reports an exception.</summary>
		internal static object Call(Component target, string name, object arg)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Print("exception: " + target.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		internal static bool Message(Component target, string name, object arg)
		{
			if (target.destroyed || Method(target.GetType(), name) == null) return false;
			if (Call(target, name, arg) is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		sealed class NextFrame { public int frame; }
		sealed class Until { public float time; }

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.waitingFor != null && !Ready(co.waitingFor)) return;
				co.waitingFor = null;
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Print("exception: " + co.owner.GetType().Name + " coroutine: " + e);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = y switch
				{
					null => new NextFrame { frame = FrameCount },
					WaitForSeconds w => new Until { time = Time.time + w.seconds },
					_ => y
				};
				return;
			}
		}

		static bool Ready(object w) => w switch
		{
			NextFrame n => FrameCount > n.frame,
			Until u => Time.time >= u.time - 1e-4f,
			WWW www => www.isDone,
			AsyncOperation op => op.isDone,
			Coroutine c => c.done,
			_ => true
		};

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.Descendants().Reverse().Concat(new[] { go.transform }).ToList())
				{
					foreach (Component c in t.gameObject.components.ToList())
					{
						if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
						c.destroyed = true;
					}
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				go.transform.SetParentLocal(null);
			}
			else if (obj is Component comp && !(obj is Transform))
			{
				if (comp is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
				comp.destroyed = true;
				comp.gameObject?.components.Remove(comp);
			}
			else if (!(obj is Transform)) obj.destroyed = true;
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
				foreach (var pair in map)
					if (pair.Key is MonoBehaviour from) CopyFields(from, (MonoBehaviour)pair.Value, map);
					else if (pair.Key is Component c) ((Component)pair.Value).CopyFrom(c);
			}
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { layer = source.layer };
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.attachedTo = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children.ToList())
				CloneTree(child.gameObject, map).transform.SetParentLocal(copy.transform);
			return copy;
		}

		static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map)
		{
			to.enabled = from.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized;
					// A field holding an instance of a plain [Serializable] class goes through
					// Remap unchanged, so the clone and the original share that one instance,
					// whereas Unity copies such fields by value into the clone.
					if (serialized && Serializable(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.Namespace == "UnityEngine" && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
