// Stand-in for the Vuforia augmented-reality SDK: trackables whose status the host pushes, cloud
// recognition that hands the host's search results to its handlers, the tracker and camera device,
// and the word-result types. No camera and no recognition service: the host plays the device.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		public string mTrackableName = "";
		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public string TrackableName => mTrackableName;
		public Status CurrentStatus { get; private set; } = Status.NOT_FOUND;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

		/// <summary>The device's tracker reports a new status (host: track found|lost).</summary>
		public void SetStatus(Status status)
		{
			Status previous = CurrentStatus;
			CurrentStatus = status;
			foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, status);
		}
	}

	public class ImageTargetBehaviour : TrackableBehaviour { }

	public interface ICloudRecoEventHandler
	{
		void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
	}

	public class CloudRecoBehaviour : MonoBehaviour
	{
		readonly List<ICloudRecoEventHandler> handlers = new List<ICloudRecoEventHandler>();
		public bool CloudRecoInitialized { get; private set; }
		public bool CloudRecoEnabled { get; set; }

		void Start()
		{
			CloudRecoInitialized = true;
			CloudRecoEnabled = true;
		}

		public void RegisterEventHandler(ICloudRecoEventHandler handler) => handlers.Add(handler);

		/// <summary>The recognition service found a target (host: scan METADATA); ignored while disabled.</summary>
		public bool Recognize(string targetName, string metaData)
		{
			if (!CloudRecoInitialized || !CloudRecoEnabled) return false;
			var result = new TargetFinder.TargetSearchResult { TargetName = targetName, MetaData = metaData };
			foreach (ICloudRecoEventHandler h in handlers.ToArray()) h.OnNewSearchResult(result);
			return true;
		}
	}

	public class TargetFinder
	{
		public struct TargetSearchResult
		{
			public string TargetName;
			public string MetaData;
		}

		/// <summary>
		/// Returns true and stops nothing, whereas Vuforia's TargetFinder.Stop ends a running cloud
		/// search.
		/// </summary>
		public bool Stop() => true;
	}

	public abstract class Tracker { }

	public class ObjectTracker : Tracker
	{
		public TargetFinder TargetFinder { get; } = new TargetFinder();
	}

	public class TrackerManager
	{
		public static TrackerManager Instance { get; } = new TrackerManager();
		readonly ObjectTracker objectTracker = new ObjectTracker();
		public T GetTracker<T>() where T : Tracker => objectTracker as T;
	}

	public class CameraDevice
	{
		public enum FocusMode { FOCUS_MODE_TRIGGERAUTO = 1 }
		public static CameraDevice Instance { get; } = new CameraDevice();

		/// <summary>
		/// Only logs the mode and reports success, whereas Vuforia's CameraDevice asks the camera
		/// to change focus and returns false when the device can't.
		/// </summary>
		public bool SetFocusMode(FocusMode mode)
		{
			Debug.Log("camera focus " + mode);
			return true;
		}

		/// <summary>
		/// Only logs and reports success, whereas Vuforia switches the device's torch and returns
		/// false where it can't.
		/// </summary>
		public bool SetFlashTorchMode(bool on)
		{
			Debug.Log("camera torch " + (on ? "on" : "off"));
			return true;
		}
	}

	public struct OrientedBoundingBox
	{
		public OrientedBoundingBox(Vector2 center, Vector2 halfExtents)
		{
			Center = center;
			HalfExtents = halfExtents;
		}
		public Vector2 Center { get; }
		public Vector2 HalfExtents { get; }
	}

	public class WordResult
	{
		public WordResult(string text, OrientedBoundingBox obb)
		{
			Text = text;
			Obb = obb;
		}
		public string Text { get; }
		public OrientedBoundingBox Obb { get; }
	}

	public class WordAbstractBehaviour : TrackableBehaviour { }

	public class WireframeBehaviour : MonoBehaviour { }

	public class QCARBehaviour : MonoBehaviour { }

	public static class QCARRuntimeUtilities
	{
		public static bool IsLandscapeOrientation =>
			Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight;
	}
}

/// <summary>The device's video player: plays a file of persistentDataPath or a URL, and prints what it plays.</summary>
public class VideoPlayerHelper
{
	public enum MediaState { REACHED_END, PAUSED, STOPPED, PLAYING, READY, NOT_READY, ERROR, PLAYING_FULLSCREEN }
	public enum MediaType { ON_TEXTURE_FULLSCREEN = 2 }

	MediaState state = MediaState.NOT_READY;
	string source = "";
	float position;

	public void SetFilename(string filename, bool isOnDevice) => source = Source(filename, isOnDevice);
	static string Source(string filename, bool isOnDevice) =>
		isOnDevice ? System.IO.Path.Combine(Application.persistentDataPath, filename ?? "") : filename ?? "";

	public bool Init() => true;
	public bool Deinit()
	{
		state = MediaState.NOT_READY;
		return true;
	}

	/// <summary>A file on the device, or a file:// path, must exist; an http(s) URL must be answered (through http_proxy).</summary>
	public bool Load(string filename, MediaType requestedType, bool playOnTextureImmediately, float seekPosition, bool isOnDevice)
	{
		source = Source(filename, isOnDevice);
		position = seekPosition;
		bool found = isOnDevice ? System.IO.File.Exists(source) : UnityEngine.WWW.Answers(source);
		state = found ? MediaState.READY : MediaState.ERROR;
		UnityEngine.Engine.Print("video: load " + source + (found ? "" : " (not found)"));
		return true;
	}

	public bool Play(bool fullScreen, float seekPosition)
	{
		if (state == MediaState.ERROR || state == MediaState.NOT_READY) return false;
		position = seekPosition;
		state = fullScreen ? MediaState.PLAYING_FULLSCREEN : MediaState.PLAYING;
		UnityEngine.Engine.Print("video: play " + source + (fullScreen ? " fullscreen" : "") + " from " + seekPosition);
		return true;
	}

	public bool Pause()
	{
		if (state != MediaState.PLAYING && state != MediaState.PLAYING_FULLSCREEN) return false;
		state = MediaState.PAUSED;
		UnityEngine.Engine.Print("video: pause " + source);
		return true;
	}

	public void OnPause() => Pause();
	public MediaState GetStatus() => state;
	public MediaState UpdateVideoData() => state;
	public float GetCurrentPosition() => position;
	public bool IsPlayableOnTexture() => true;
}
