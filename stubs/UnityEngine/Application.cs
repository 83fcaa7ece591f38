// Stand-in for the game engine's services (UnityEngine): Application, Screen, Time, Debug, Input (fed by
// the host a frame at a time), Resources, Caching, yield instructions, WWW (file:// reads the file,
// http(s):// goes through HttpClient, which honours http_proxy) and the Android bridge classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum ThreadPriority { Low = 0, Normal = 2 }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public static class Application
	{
		static string dataFolder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");

		/// <summary>The device's data folder: PERSISTENT_DATA_PATH, default data/ under the working folder.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataFolder); return dataFolder; }
			set => dataFolder = value;
		}
		public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		/// <summary>
		/// Always reports the fixed text 4.6.9f1, whereas Unity returns the version of the engine
		/// that is running.
		/// </summary>
		public static string unityVersion => "4.6.9f1";
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

		public static void LoadLevel(int index) => Engine.RequestLoad(Engine.LevelName(index));
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.pendingOperations.Add(op);
			Engine.RequestLoad(name);
			return op;
		}
		/// <summary>
		/// Only prints the URL for the host, whereas Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("open-url: " + url);
		/// <summary>
		/// Only prints and raises QuitRequested for the host to act on, whereas Unity shuts the
		/// player down.
		/// </summary>
		public static void Quit()
		{
			Engine.Print("quit");
			Engine.QuitRequested = true;
		}
		/// <summary>
		/// Writes the fixed BlankPng image under persistentDataPath, whereas Unity captures the
		/// rendered screen.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, BlankPng);
			Engine.Print("log: screenshot " + path);
		}

		/// <summary>A 1 x 1 white PNG.</summary>
		public static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps straight from 0 to 1, whereas Unity reports values in between while a
		/// load runs.
		/// </summary>
		public float progress => isDone ? 1 : 0;
		/// <summary>
		/// Stored but never read, because Engine.LoadScene finishes every pending operation; Unity
		/// holds a load at 0.9 progress until this is set true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
		static ScreenOrientation current = ScreenOrientation.Portrait;
		public static ScreenOrientation orientation
		{
			get => current;
			set
			{
				current = value;
				bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				if (landscape != width > height) (width, height) = (height, width);
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step of 1/30 s that Engine.Frame adds to time each frame, whereas Unity measures
		/// how long each real frame took.
		/// </summary>
		public static float deltaTime = 1f / 30;
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("log: " + message);
		public static void LogError(object message) => Engine.Print("log: error: " + message);
	}

	public static class Resources
	{
		/// <summary>
		/// Unloads nothing and returns an operation that is already done, whereas Unity frees
		/// unreferenced assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	public static class Caching
	{
		/// <summary>
		/// Fixed answers: the cache is always ready and CleanCache reports success without deleting
		/// anything, whereas Unity's members reflect and clear the real cache.
		/// </summary>
		public static bool ready => true;
		public static bool CleanCache() => true;
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public class Gyroscope
	{
		public Quaternion attitude = Quaternion.identity;
		public bool enabled;
	}

	/// <summary>One frame of what the user does, queued by the host.</summary>
	public class InputFrame
	{
		public Touch[] touches = new Touch[0];
		public Vector3? mousePosition;
		public bool escape, mouseDown, mouseUp;
		public float mouseX, mouseY;
	}

	public static class Input
	{
		static readonly Queue<InputFrame> queued = new Queue<InputFrame>();
		static InputFrame current = new InputFrame();
		public static Vector3 mousePosition { get; private set; }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		/// <summary>Queues frames of input; each is seen for one frame, in order.</summary>
		public static void Queue(params InputFrame[] frames)
		{
			foreach (InputFrame f in frames) queued.Enqueue(f);
		}

		internal static void BeginFrame()
		{
			current = queued.Count > 0 ? queued.Dequeue() : new InputFrame();
			if (current.mousePosition.HasValue) mousePosition = current.mousePosition.Value;
		}
		internal static void Reset()
		{
			queued.Clear();
			current = new InputFrame();
			gyro = new Gyroscope();
		}

		public static int touchCount => current.touches.Length;
		public static Touch[] touches => current.touches;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && current.escape;
		public static bool GetMouseButtonDown(int button) => button == 0 && current.mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && current.mouseUp;
		public static float GetAxis(string axis) => axis == "Mouse X" ? current.mouseX : axis == "Mouse Y" ? current.mouseY : 0;
	}

	/// <summary>A download: starts at once and finishes in the background; a file:// read is done at once.</summary>
	public class WWW : IDisposable
	{
		static HttpClient client;
		static string clientProxy;
		static int inFlight;

		/// <summary>True while any download is still running (the host lets them finish between frames).</summary>
		public static bool Downloading => Volatile.Read(ref inFlight) > 0;
		readonly Task task;
		volatile float done;
		byte[] data;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			Interlocked.Increment(ref inFlight);
			task = Run(url);
		}

		async Task Run(string address)
		{
			try { await Fetch(address); }
			finally { Interlocked.Decrement(ref inFlight); }
		}

		public string url { get; }
		public bool isDone => task.IsCompleted;
		public float progress => isDone ? 1 : done;
		public string error => isDone ? failure : null;
		public byte[] bytes { get { Wait(); return data ?? new byte[0]; } }
		public string text => Encoding.UTF8.GetString(bytes);
		public AudioClip audioClip => new AudioClip { name = url };
		public AssetBundle assetBundle => failure == null ? new AssetBundle(bytes, url) : null;
		public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes, url);
		/// <summary>Lets go of the downloaded bytes.</summary>
		public void Dispose() => data = null;

		/// <summary>True when a file:// file exists, or the server answers a HEAD request for the URL without an error status.</summary>
		internal static bool Answers(string address)
		{
			if (IsFile(address)) return File.Exists(FilePath(address));
			try
			{
				using HttpResponseMessage response = Client().Send(new HttpRequestMessage(HttpMethod.Head, address));
				return (int)response.StatusCode < 400;
			}
			catch (Exception) { return false; }
		}

		static bool IsFile(string address) => address.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
		static string FilePath(string address) => Uri.UnescapeDataString(address.Substring(7));

		// The engine blocks on the result when it is read before the download is done.
		void Wait() => task.Wait();

		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			lock (typeof(WWW))
			{
				if (client == null || proxy != clientProxy)
				{
					var handler = new HttpClientHandler();
					if (!string.IsNullOrEmpty(proxy)) { handler.Proxy = new WebProxy(proxy); handler.UseProxy = true; }
					client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
					clientProxy = proxy;
				}
				return client;
			}
		}

		async Task Fetch(string address)
		{
			try
			{
				if (IsFile(address))
				{
					string path = FilePath(address);
					if (!File.Exists(path)) { failure = "Couldn't open file " + path; return; }
					data = File.ReadAllBytes(path);
					return;
				}
				using HttpResponseMessage response = await Client().GetAsync(address, HttpCompletionOption.ResponseHeadersRead);
				if ((int)response.StatusCode >= 400)
				{
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					return;
				}
				long? length = response.Content.Headers.ContentLength;
				using Stream stream = await response.Content.ReadAsStreamAsync();
				var buffer = new MemoryStream();
				var chunk = new byte[16384];
				for (int n; (n = await stream.ReadAsync(chunk)) > 0;)
				{
					buffer.Write(chunk, 0, n);
					if (length > 0) done = Math.Min(0.99f, (float)buffer.Length / length.Value);
				}
				data = buffer.ToArray();
			}
			catch (Exception e)
			{
				failure = e is HttpRequestException h && h.InnerException != null ? h.InnerException.Message : e.Message;
			}
		}
	}

	/// <summary>The Android bridge: records and prints each call.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		/// <summary>
		/// Only prints the call with each argument quoted and runs no Java method, whereas Unity
		/// invokes the method through JNI.
		/// </summary>
		public void Call(string methodName, params object[] args) =>
			Engine.Print("android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")");
		/// <summary>
		/// Releases nothing, whereas Unity's Dispose frees the underlying Java reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		/// <summary>
		/// Builds a new bridge object named after the field instead of reading the static Java
		/// field as Unity does.
		/// </summary>
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
			(T)Activator.CreateInstance(typeof(T), className + "." + fieldName, new object[0]);
	}
}
