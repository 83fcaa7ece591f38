/*
 * Static helpers shared by scene scripts: a lazily created singleton component, platform-dependent
 * locations for bundled content, switching the renderers and colliders under a GameObject on or
 * off, checking for a file in the persistent data folder, and stopping whatever video and AR audio
 * objects are in the scene. None of the static members use the singleton instance, so they can be
 * called without first calling getInstance.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// This class contains methods which are common.
/// </summary>
public class CommonMethods : MonoBehaviour {
		
	/// <summary>
	/// singleton of CommonMethods class.
	/// </summary>
	static CommonMethods commonMethods = null;	
	
	/// <summary>
	/// Singleton method for CommonMethods
	/// </summary>
	/// <returns>
	/// SINGLETON of CommonMethods.
	/// </returns>
	public static CommonMethods getInstance() {
		// The first call creates a new GameObject named "CommonMethods" carrying this component,
		// and later calls return that same component. Once it is destroyed, Unity's overloaded
		// null check makes the next call create a fresh one.
		if (commonMethods == null) {
			commonMethods = new GameObject("CommonMethods").AddComponent<CommonMethods>();
		}
		return commonMethods; 
	}

	/// <summary>
	/// Gets the application data path.
	/// </summary>
	/// <value>
	/// The app data path: Application specific data path.
	/// </value>
	public static String AppDataPath {
		get {
			return Application.dataPath;
		}
	}

	/// <summary>
	/// Gets the application content data URI.
	/// </summary>
	/// <value>
	/// The app content data URI.
	/// </value>
	public static System.Uri AppContentDataUri { 
		get { 
				// the local content folder is determined from the data path, as the uri scheme is dependent on the platform
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return new UriBuilder{Scheme="file", Path=Path.Combine(AppDataPath, "Raw")}.Uri;
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				// apk is compressed on Android, this is why we use the jar scheme
				return new Uri("jar:file://"+UnityEngine.Application.dataPath+"!/assets");  //path is relative inside of apk
			}
			else
			{
				return new UriBuilder{Scheme="file", Path=Path.Combine(AppDataPath, "StreamingAssets")}.Uri;
			}
		} 
	}
	
	/// <summary>
	/// show and hide of GameObject 
	/// </summary>
	/// <param name='myObject'>
	/// My object: Game Object Reference of unity.
	/// </param>
	/// <param name='show'>
	/// To Show or Hide Game Object.
	/// </param>
	public static void GameObjectVisibillity(GameObject myObject, bool show){			
		if (myObject != null) {
				// Without the includeInactive argument, GetComponentsInChildren covers the object
				// itself and its active descendants, so components under inactive children keep
				// their current enabled state; a null object is ignored.
				Renderer[] rendererComponents = myObject.GetComponentsInChildren<Renderer>();
				Collider[] colliderComponents = myObject.GetComponentsInChildren<Collider>();
				
				// Enable rendering:
				foreach (Renderer component in rendererComponents) {
					component.enabled = show;
				}
				
				// Enable colliders:
				foreach (Collider component in colliderComponents) {
					component.enabled = show;
				}
		}
		
	}
	
	/// <summary>
	/// Checks the file in persistant Folder.
	/// </summary>
	/// <returns>
	/// The file in persistant.
	/// </returns>
	/// <param name='fileName'>
	/// File name.
	/// </param>
	public static bool CheckFileInPersistant(string fileName){
		
		// The name may contain subfolders, and the result is exactly what File.Exists reports for
		// the joined path, so a missing folder also gives false.
		string filenameInPersistent = Application.persistentDataPath  + "/" + fileName;//this means /data/data/com.whateverpackagename.game/persistentdata/Audio/s1.wav
		
		if(File.Exists(filenameInPersistent))
		{
			return true;
		}
		
		return false;		
	}
	
	/// <summary>
	/// Used to stop all videos.
	/// </summary>
	public static void StopAllVideos() {
		// FindObjectOfType returns a single active VideoPlayerGlobal, so when several exist just
		// one of them is cancelled; with none in the scene the call is skipped.
		VideoPlayerGlobal videoPlayer = (VideoPlayerGlobal)FindObjectOfType(typeof(VideoPlayerGlobal));	
		if (videoPlayer != null) {
			videoPlayer.CancelVideoPlay();
		}
	}
	
	/// <summary>
	/// Stop all audios files.
	/// </summary>
	public static void StopAudioAR() {
		// Every active AudioAR in the scene receives PlayARAudio(true); an empty array leaves the
		// loop without doing anything.
		AudioAR[] audioAr = (AudioAR[]) FindObjectsOfType(typeof(AudioAR));
		
		foreach(AudioAR auarclip in audioAr) {
			auarclip.PlayARAudio(true);
		}	
	}
}
