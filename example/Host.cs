// The host: does what the engine does for these scripts. It builds the scenes in code (Scenes.cs and
// the files beside it), runs frames, turns typed commands into what the user and the device do,
// and prints what the screen shows. Tests drive it the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Vuforia;

namespace Example
{
	public class Host
	{
		/// <summary>Real time a frame waits at most for running downloads, so they finish in about a frame.</summary>
		public int DownloadWaitMs = 2000;

		public Host(TextWriter output = null)
		{
			Engine.Out = output ?? Console.Out;
		}

		/// <summary>A fresh start of the program in a scene (default: the build's level 0).</summary>
		public void Start(string scene)
		{
			ResetStatics();
			Engine.Reset();
			Engine.SceneBuilder = Scenes.Build;
			Engine.LoadScene(scene ?? Engine.Levels[0]);
			Frames(1);
		}

		// Static fields of the scripts (singletons, events) start empty, as in a new process.
		static void ResetStatics()
		{
			foreach (Type t in typeof(ErrorMsg).Assembly.GetTypes().Where(t => t.Namespace == null && !t.IsGenericTypeDefinition))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Run(TextReader input)
		{
			for (string line; !Engine.QuitRequested && (line = input.ReadLine()) != null;)
			{
				if (!Execute(line)) break;
			}
		}

		/// <summary>Runs one command; false for quit.</summary>
		public bool Execute(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			try
			{
				switch (w[0])
				{
					case "quit": return false;
					case "show": Engine.Print(Show()); break;
					case "frames": Frames(int.Parse(w[1])); break;
					case "wait": Wait(F(w[1])); break;
					case "load": Engine.LoadScene(w[1]); Frames(1); break;
					case "click": Click(rest); break;
					case "call": Call(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
					case "key": Key(w[1]); break;
					case "tap": Tap(F(w[1]), F(w[2])); break;
					case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
					case "mousedrag": MouseDrag(F(w[1]), F(w[2])); break;
					case "scan": Scan(rest); break;
					case "track": Track(w[1] == "found", w.Length > 2 ? w[2] : null); break;
					case "qr": Qr(rest); break;
					case "gyro": Gyro(new Quaternion(F(w[1]), F(w[2]), F(w[3]), F(w[4]))); break;
					default: Engine.Print("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Engine.Print("bad command: " + line.Trim() + " (" + e.Message + ")");
			}
			return !Engine.QuitRequested;
		}

		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.QuitRequested; i++)
			{
				Engine.Frame();
				SpinWait.SpinUntil(() => !WWW.Downloading, DownloadWaitMs);
			}
		}

		public void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / Time.deltaTime));

		/// <summary>Runs frames until the condition holds or the game time runs out; true if it held.</summary>
		public bool RunUntil(Func<bool> condition, float seconds = 10)
		{
			for (float end = Time.time + seconds; Time.time < end && !Engine.QuitRequested; Frames(1))
				if (condition()) return true;
			return condition();
		}

		/// <summary>An active object by path from its root ("UI Root/Panel/Button") or by a unique name;
		/// a part "Name#N" is the Nth active object of that name (rows of a grid share their name).</summary>
		public GameObject Find(string path)
		{
			GameObject go = path.Contains('#') ? FindNth(path) : GameObject.Find(path);
			if (go == null) throw new ArgumentException("no active object " + path);
			return go;
		}

		static GameObject FindNth(string path)
		{
			IEnumerable<GameObject> level = Engine.Roots();
			if (!path.Contains('/')) level = level.SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
			GameObject go = null;
			foreach (string part in path.Trim('/').Split('/'))
			{
				int hash = part.LastIndexOf('#'), n = 1;
				string name = hash > 0 && int.TryParse(part.Substring(hash + 1), out n) ? part.Substring(0, hash) : part;
				go = level.Where(g => g.name == name && g.activeInHierarchy).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
				if (go == null) return null;
				level = go.transform.Cast<Transform>().Select(t => t.gameObject);
			}
			return go;
		}

		public void Click(string path)
		{
			Find(path).SendMessage("OnClick");
			Frames(1);
		}

		/// <summary>An inspector-wired call: the method on the object's components, the argument converted to its type
		/// (for a method of several parameters, one word each; of overloads, the first the words fit).</summary>
		public void Call(string path, string method, string arg)
		{
			GameObject go = Find(path);
			bool called = false;
			foreach (Component c in go.GetComponents())
			{
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == method))
				{
					ParameterInfo[] ps = m.GetParameters();
					string[] words = ps.Length > 1 ? (arg ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries) : new[] { arg };
					if (ps.Length > 1 && words.Length != ps.Length) continue;
					object[] args;
					try { args = ps.Select((p, i) => Convert.ChangeType(words[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray(); }
					catch (FormatException) when (ps.Length > 1) { continue; }
					if (m.Invoke(c, ps.Length == 0 ? null : args) is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
					called = true;
					break;
				}
			}
			if (!called) Engine.Print("no method " + method + " on " + path);
			Frames(1);
		}

		public void Key(string key)
		{
			if (key != "Escape") throw new ArgumentException("only Escape is a key here");
			Input.Queue(new InputFrame { escape = true });
			Frames(2);
		}

		static Touch TouchAt(TouchPhase phase, float x, float y, float dx = 0, float dy = 0) =>
			new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };

		public void Tap(float x, float y)
		{
			var p = new Vector3(x, y, 0);
			Input.Queue(new InputFrame { touches = new[] { TouchAt(TouchPhase.Began, x, y) }, mousePosition = p, mouseDown = true },
				new InputFrame { touches = new[] { TouchAt(TouchPhase.Ended, x, y) }, mousePosition = p, mouseUp = true });
			Frames(3);
		}

		public void Drag(float x1, float y1, float x2, float y2)
		{
			const int steps = 5;
			Input.Queue(new InputFrame { touches = new[] { TouchAt(TouchPhase.Began, x1, y1) }, mousePosition = new Vector3(x1, y1, 0) });
			float dx = (x2 - x1) / steps, dy = (y2 - y1) / steps;
			for (int i = 1; i <= steps; i++)
				Input.Queue(new InputFrame { touches = new[] { TouchAt(TouchPhase.Moved, x1 + dx * i, y1 + dy * i, dx, dy) }, mousePosition = new Vector3(x1 + dx * i, y1 + dy * i, 0) });
			Input.Queue(new InputFrame { touches = new[] { TouchAt(TouchPhase.Ended, x2, y2) }, mousePosition = new Vector3(x2, y2, 0) });
			Frames(steps + 3);
		}

		public void MouseDrag(float dx, float dy)
		{
			const int steps = 5;
			Input.Queue(new InputFrame { mouseDown = true });
			for (int i = 0; i < steps; i++) Input.Queue(new InputFrame { mouseX = dx / steps, mouseY = dy / steps });
			Input.Queue(new InputFrame { mouseUp = true });
			Frames(steps + 3);
		}

		/// <summary>The cloud recognition service returns a target with this metadata.</summary>
		public void Scan(string metadata)
		{
			var reco = (CloudRecoBehaviour)UnityEngine.Object.FindObjectOfType(typeof(CloudRecoBehaviour));
			if (reco == null) throw new ArgumentException("no cloud recognition in this scene");
			if (!reco.Recognize(metadata, metadata)) Engine.Print("scan: ignored, scanning is off");
			Frames(1);
		}

		/// <summary>The tracker finds or loses the image targets (all of them, or the one named).</summary>
		public void Track(bool found, string name = null)
		{
			foreach (TrackableBehaviour t in UnityEngine.Object.FindObjectsOfType(typeof(TrackableBehaviour)).Cast<TrackableBehaviour>())
				if (name == null || t.name == name || t.TrackableName == name)
					t.SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
			Frames(1);
		}

		public void Qr(string text)
		{
			if (!EasyCodeScanner.Scan(text)) Engine.Print("qr: ignored, the scanner is not open");
			Frames(1);
		}

		public void Gyro(Quaternion attitude)
		{
			Input.gyro.attitude = attitude;
			Frames(1);
		}

		/// <summary>The scene, the orientation and the active object tree with what each shows.</summary>
		public string Show()
		{
			var sb = new StringBuilder();
			sb.Append("screen: ").Append(Engine.CurrentScene).Append(' ').Append(Screen.orientation)
				.Append(' ').Append(Screen.width).Append('x').Append(Screen.height).AppendLine();
			foreach (GameObject root in Engine.Roots()) Describe(root.transform, 1, sb);
			return sb.ToString().TrimEnd();
		}

		static void Describe(Transform t, int depth, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf) return;
			sb.Append(new string(' ', depth * 2)).Append(t.name);
			foreach (Component c in t.gameObject.GetComponents())
			{
				string what = c switch
				{
					UILabel l => "\"" + l.text + "\"",
					UITexture x => "texture=" + (x.mainTexture ? x.mainTexture.name : "none"),
					Renderer r => "renderer" + (r.enabled ? "" : " off") + (r.material.mainTexture ? " texture=" + r.material.mainTexture.name : ""),
					Collider k => k.enabled ? null : "collider off",
					UIToggle g => "toggle=" + g.value,
					TweenAlpha a => "alpha=" + a.alpha.ToString("0.##", CultureInfo.InvariantCulture),
					AudioSource s => s.isPlaying ? "audio playing " + (s.clip ? s.clip.name : "") : null,
					Behaviour b when !b.enabled => c.GetType().Name + " off",
					_ => null
				};
				if (what != null) sb.Append("  [").Append(what).Append(']');
			}
			if (t.localEulerAngles != Vector3.zero) sb.Append("  [rotation=").Append(t.localEulerAngles).Append(']');
			sb.AppendLine();
			foreach (Transform child in t) Describe(child, depth + 1, sb);
		}
	}
}
