// Stand-in for the game engine's built-in components and assets (UnityEngine): renderer and material,
// colliders and ray tests, camera, audio, animation, textures that keep their image bytes, asset bundles
// (a text file naming one asset a line), and the immediate-mode GUI calls (drawn nowhere).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material instance;
		public Material material => instance ??= new Material();
		internal override void CopyFrom(Component source)
		{
			var s = (Renderer)source;
			enabled = s.enabled;
			instance = new Material { mainTexture = s.material.mainTexture };
		}
	}
	public class MeshRenderer : Renderer { }

	/// <summary>The axis-aligned box at the object's position, its scale as size; a disabled collider is never hit.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		internal override void CopyFrom(Component source) => enabled = ((Collider)source).enabled;

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!enabled) return false;
			Vector3 c = transform.position, s = transform.lossyScale;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { c.x - Math.Abs(s.x) / 2, c.y - Math.Abs(s.y) / 2, c.z - Math.Abs(s.z) / 2 };
			float[] max = { c.x + Math.Abs(s.x) / 2, c.y + Math.Abs(s.y) / 2, c.z + Math.Abs(s.z) / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0 || near > maxDistance) return false;
			hit = new RaycastHit { collider = this, distance = Math.Max(near, 0) };
			return true;
		}
	}
	public class BoxCollider : Collider { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			bool found = false;
			foreach (Collider c in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
				if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hit.distance))
				{
					hit = h;
					found = true;
				}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
		public static Camera mainCamera => main;
		/// <summary>A ray from the screen point along +z, starting well in front of the scene.</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, -10000), Vector3.forward);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play()
		{
			isPlaying = true;
			Engine.Print("audio: play " + (clip ? clip.name : "(no clip)"));
		}
		public void PlayOneShot(AudioClip oneShot)
		{
			isPlaying = true;
			Engine.Print("audio: play once " + (oneShot ? oneShot.name : "(no clip)"));
		}
		/// <summary>Stops the source; printed only when it was playing.</summary>
		public void Stop()
		{
			if (!isPlaying) return;
			isPlaying = false;
			Engine.Print("audio: stop " + (clip ? clip.name : "(no clip)"));
		}
		internal override void CopyFrom(Component source) { clip = ((AudioSource)source).clip; enabled = ((AudioSource)source).enabled; }
	}

	public class AudioListener : Behaviour
	{
		internal override void CopyFrom(Component source) => enabled = ((AudioListener)source).enabled;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		internal override void CopyFrom(Component source) => wrapMode = ((Animation)source).wrapMode;
	}

	public enum FilterMode { Bilinear = 1 }
	public enum TextureWrapMode { Clamp = 1 }
	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB565 = 7 }

	public class Texture : Object
	{
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>Keeps the image bytes; the size comes from the PNG or JPEG header; the name is where it came from.</summary>
	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>A blank placeholder picture with a name (the host's art).</summary>
		public static Texture2D Blank(string name) => new Texture2D(4, 4) { name = name };

		public bool LoadImage(byte[] bytes, string source)
		{
			data = bytes;
			name = source;
			if (bytes.Length > 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P')
			{
				width = BigEndian(bytes, 16);
				height = BigEndian(bytes, 20);
				return true;
			}
			for (int i = 2; bytes.Length > 4 && bytes[0] == 0xFF && bytes[1] == 0xD8 && i + 9 < bytes.Length;)
			{
				int marker = bytes[i + 1], length = bytes[i + 2] << 8 | bytes[i + 3];
				if (marker >= 0xC0 && marker <= 0xC2)
				{
					height = bytes[i + 5] << 8 | bytes[i + 6];
					width = bytes[i + 7] << 8 | bytes[i + 8];
					return true;
				}
				i += 2 + length;
			}
			// Not an image the engine reads: it shows its question-mark texture, 8 x 8.
			width = height = 8;
			return false;
		}
		static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
	}

	/// <summary>The stand-in bundle file is text, one asset name a line.</summary>
	public class AssetBundle : Object
	{
		readonly HashSet<string> assets;
		readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		internal AssetBundle(byte[] bytes, string source)
		{
			name = source;
			assets = new HashSet<string>(Encoding.UTF8.GetString(bytes).Split('\n').Select(l => l.Trim()).Where(l => l != ""));
		}

		/// <summary>A model template (renderer, collider, animation) for a listed asset, or null.</summary>
		public Object Load(string assetName)
		{
			if (destroyed || assetName == null || !assets.Contains(assetName)) return null;
			if (loaded.TryGetValue(assetName, out GameObject model)) return model;
			model = Engine.Prefab(new GameObject(assetName));
			model.AddComponent<MeshRenderer>();
			model.AddComponent<BoxCollider>();
			model.AddComponent<Animation>();
			return loaded[assetName] = model;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			destroyed = true;
			if (unloadAllLoadedObjects) foreach (GameObject go in loaded.Values) Engine.DestroyNow(go);
		}
	}

	public class GUILayoutOption { }

	/// <summary>Immediate-mode GUI: nothing is drawn here (the host has no renderer).</summary>
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float width) => new GUILayoutOption();
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}
}
