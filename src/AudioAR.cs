/*
 * Shows a tappable audio button on an AR target. It loads a button image and an audio clip, each
 * from a versioned copy under persistentDataPath when one exists or else from its URL, and then
 * toggles playback when the player taps this object's collider. initAudioAR stores the settings
 * and starts both requests. Update then polls the requests each frame, animates gifTextures until
 * the clip arrives, and runs the tap detector. Cache names are the name with spaces removed, then
 * the version, then the last four characters of the URL. Starting playback here first stops the
 * other AudioAR components in the scene.
 */
using UnityEngine;
using System.IO;

[RequireComponent(typeof(AudioSource))]
public class AudioAR : MonoBehaviour {
	public AudioSource audioSource;
	public AudioListener audioListener;
	public GameObject playObj;
	public Texture playTexture;
	public Texture stopTexture;
	public Texture [] gifTextures;
	public string ImageUrl;
	public string AudioUrl;
	public string AudioName;
	public int Version;
	public bool SaveImgTodevice;
	
	/// <summary>
	/// Frame rate of the wait animation; with 10 and eight gifTextures the loop repeats every 0.8
	/// s.
	/// </summary>
	public int framesPerSecond = 10; 
	
	private Vector2 mTouchStartPos;
	private bool mTouchMoved;
	private float mTimeElapsed;
	/// <summary>
	/// mTapped is set by a first tap and held for 0.5 s to see whether a second tap follows;
	/// mTimeElapsedSinceTap counts that wait.
	/// </summary>
	private bool mTapped; 
	private float mTimeElapsedSinceTap; 
	private bool showWaitAnim = true;
	
	/// <summary>
	/// Each pending request is set to null when it finishes or fails, and its flag then stops
	/// Update from polling it.
	/// </summary>
	private WWW wwwFetchTexture;
	private bool isDownloadActive = false;
	
	private WWW wwwFetchAudio;
	private bool isAudioDownloadActive = false;
	
	/// <summary>
	/// Becomes true only once the audio clip has loaded; taps are ignored before that.
	/// </summary>
	private bool isReady = false;
	/// <summary>
	/// isLocal and isTextureLocal record that a request reads the cached file, so its bytes are not
	/// written back.
	/// </summary>
	private bool isLocal;
	private bool isTextureLocal;
	
	private AudioClip mAudioClip;
	
	/// <summary>
	/// Holds this component's play state as last set by PlayARAudio(bool); it is not cleared when a
	/// clip ends by itself, so the next toggle after that takes the stop branch.
	/// </summary>
	private bool isMyAudioPlaying = false;
	
	public Vector3 textureScale = new Vector3(1F,1F,1F);
	public Vector3 texturePosition = new Vector3(1F,1F,1F);
	public Quaternion textureRotation = new Quaternion(0F,0F,0F,0F);
	
	/// <summary>
	/// Set in Start and used by StopOtherAudios to skip this instance.
	/// </summary>
	private AudioAR thisAudioAR;
	
	
	/// <summary>
	/// Setting test, for example from the Inspector, runs one playback toggle on the next frame and
	/// then clears itself.
	/// </summary>
	public bool test = false;

	// Use this for initialization
	void Start () 
	{
		thisAudioAR = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (test)
		{
			test = false;
			PlayARAudio ();
		}
		
		
		
		if (showWaitAnim)
		{
			// Picks the frame from elapsed time: at Time.time 2.35 with 10 fps and 8 textures,
			// (int)23.5 = 23 and 23 % 8 = 7. gifTextures must not be empty while the animation
			// runs, since the modulo would divide by zero.
			int index = (int)(Time.time * framesPerSecond) % gifTextures.Length;
			
			playObj.renderer.material.mainTexture = gifTextures[index];
		}
		if (isDownloadActive)
		{
			DownloadTextureImage();
		}
		
		if (isAudioDownloadActive)
		{
			DownloadAudio();
		}
		
		
		// A touch counts as a tap only if it ends less than 1 s after it began and never moved
		// more than 40 pixels from its start.
		if (Input.touchCount > 0)
		{
			Touch mTouch = Input.touches[0];
			
			if(mTouch.phase == TouchPhase.Began)
			{
				mTouchStartPos = mTouch.position;
				mTouchMoved = false;
				mTimeElapsed = 0;
			}
			else
			{
				mTimeElapsed += Time.deltaTime;
			}
			
			if(mTouch.phase == TouchPhase.Moved)
			{
				if(Vector2.Distance(mTouchStartPos,mTouch.position) > 40) 
				{
					//movement threshold exceeded
					//don't count it as a tap
					mTouchMoved = true;
				}
			}
			else if (mTouch.phase == TouchPhase.Ended && !mTouchMoved && mTimeElapsed < 1)
			{
				//no movement, so check if it's a tap
				
				if (mTapped) 
				{
					//double tap detected, reset
					mTapped = false;
				} 
				else 
				{
					//tap detected (this will only get hit when we reach the next frame because we need to make sure it's not a double tap)
					mTapped = true;
					mTimeElapsedSinceTap = 0; 
				}
			}
		}
		
		// A single tap fires only after 0.5 s with no second tap; a second qualifying tap inside
		// that window clears mTapped, so a double tap fires nothing.
		if (mTapped) 
		{
			if(mTimeElapsedSinceTap >= 0.5F) //if 0.5 seconds have elapsed since last tap and we haven't detected a second tap then call singletap
			{
				buttonclicked();
				//reset 
				mTapped = false;
			}
			else
			{
				//keep track of time since tap
				mTimeElapsedSinceTap += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// The fields are set first because initParams builds the cache names and URLs from them;
	/// isReady is reset so taps wait for the new clip.
	/// </summary>
	public void initAudioAR(bool saveToDevice, int version, string audioUrl, string name, string textureUrl, Vector3 scal, Vector3 pos, Quaternion rot)
	{
		Version = version;
		AudioName = name;
		AudioUrl = audioUrl;
		ImageUrl = textureUrl;
		textureScale = scal;
		texturePosition = pos;
		textureRotation = rot;
		isReady = false;
		SaveImgTodevice = saveToDevice;
		initParams();
	}
	
	void buttonclicked()
	{
		RaycastHit hit = new RaycastHit();
		// Casts from the pointer position through the main camera and acts only when the nearest
		// hit is this object's collider and the clip is loaded.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			 
		if (Physics.Raycast(ray, out hit))
		{
			if (hit.collider == (transform.collider) && isReady)
			{
				PlayARAudio();
			}
		}
	}
	/// <summary>
	/// Stops the others first, then toggles this one according to isMyAudioPlaying.
	/// </summary>
	public void PlayARAudio()
	{
		StopOtherAudios();
		PlayARAudio(isMyAudioPlaying);
	}
	
	private void initParams()
	{
		// For each asset this chooses between the network URL and the cached file, and the local
		// flag decides later whether the downloaded bytes are saved. Each URL needs at least four
		// characters for the extension Substring.
		if (!CheckFileInPersistant(false))
		{
			wwwFetchTexture = new WWW(ImageUrl);
			isTextureLocal = false;
		}
		else
		{
			wwwFetchTexture = new WWW ("file://" + GetCachePath(AudioName.Replace(" ",string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4)));
			isTextureLocal = true;
		}
		isDownloadActive = true;
		
		
		if (!CheckFileInPersistant(true))
		{
			wwwFetchAudio = new WWW(AudioUrl);
			isLocal = false;
		}
		else
		{
			wwwFetchAudio = new WWW ("file://" + GetCachePath(AudioName.Replace(" ",string.Empty) + Version.ToString() + AudioUrl.Substring(AudioUrl.Length - 4)));
			isLocal = true;
		}
		isAudioDownloadActive = true;
	}
	
	public void PlayARAudio(bool isAudioPlaying)
	{
		// Passing true stops playback and shows playTexture; passing false starts playback only if
		// the source is not already playing. Both branches need a clip, so before the audio loads
		// the call does nothing.
		if (isAudioPlaying && audioSource.clip != null)
		{
			isMyAudioPlaying = false;
			playObj.renderer.material.mainTexture = playTexture;
			audioListener.enabled = false;
			audioSource.Stop();
		}
		else if (!audioSource.isPlaying && audioSource.clip != null)
		{
			isMyAudioPlaying = true;
			playObj.renderer.material.mainTexture = stopTexture;
			audioListener.enabled = true;
			audioSource.Play();
		}		
			
	}
	
	public void StopOtherAudios()
	{
		// Passing true to each other AudioAR stops every one that has a clip, whether it is
		// playing or not, and resets its icon to playTexture.
		AudioAR [] audioARs = (AudioAR[]) FindObjectsOfType(typeof(AudioAR));

		foreach(AudioAR audioAR in audioARs)
		{
			if (audioAR != thisAudioAR)
			{
				audioAR.PlayARAudio (true);
			}	
		}
	}

	/// <summary>
	/// Applies the stored scale, position and rotation as local values relative to the parent;
	/// nothing in this class calls it.
	/// </summary>
	public void setTextureProperties()
	{
		transform.localScale = textureScale;
		transform.localPosition = texturePosition;
		transform.localRotation = textureRotation;
	}
	
	private void DownloadTextureImage()
	{
		if (wwwFetchTexture != null)
		{
			// While the request is still running neither branch matches, and polling continues
			// next frame.
			if (wwwFetchTexture.error == null && wwwFetchTexture.isDone)
			{
				
				
				// 96x96 is only the starting size; LoadImageIntoTexture resizes the texture to the
				// image's own dimensions.
				Texture2D tempTexture = new Texture2D (96,96, TextureFormat.RGBA32, false);
				wwwFetchTexture.LoadImageIntoTexture(tempTexture);
				transform.renderer.material.mainTexture = tempTexture;

				// Only a network download with SaveImgTodevice set is written to the cache; a
				// failed write is logged and the texture is still used.
				if (!isTextureLocal && SaveImgTodevice)
				{
					try
					{
						string DataPath = GetCachePath(AudioName.Replace(" ",string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4));
						System.IO.File.WriteAllBytes(DataPath, wwwFetchTexture.bytes);
					}catch(System.Exception ex)
					{
						Debug.Log("Erro Writing Audio Image:- " + ex.Message);
						
					}
				}
				
				
				wwwFetchTexture = null;
				isDownloadActive = false;
			}
			else if(wwwFetchTexture.error != null)
			{
				Debug.Log("Erro loading Audio Image:- " + wwwFetchTexture.error.ToString());
				wwwFetchTexture = null;
				isDownloadActive = false;
				
			}
		}
	}
	
	private void DownloadAudio()
	{
		if (wwwFetchAudio != null)
		{
			if (wwwFetchAudio.error == null && wwwFetchAudio.isDone)
			{
				
				
				// On success the clip becomes playable, the wait animation stops and the play icon
				// is shown.
				mAudioClip = wwwFetchAudio.audioClip;
				audioSource.clip = mAudioClip;
				playObj.renderer.material.mainTexture = playTexture;
				isReady = true;
				showWaitAnim = false;
				
				// Audio from the network is cached whether or not SaveImgTodevice is set.
				if (!isLocal)
				{
					try
					{
						string DataPath = GetCachePath(AudioName.Replace(" ",string.Empty) + Version.ToString() + AudioUrl.Substring(AudioUrl.Length - 4));
						System.IO.File.WriteAllBytes(DataPath, wwwFetchAudio.bytes);
					}catch(System.Exception ex)
					{
						Debug.Log("Erro Writing Audio:- " + ex.Message);
						
					}
				}
				
				wwwFetchAudio = null;
				isAudioDownloadActive = false;
			}
			else if(wwwFetchAudio.error != null)
			{
				// On failure polling stops without a log; isReady stays false and the wait
				// animation keeps running.
				wwwFetchAudio = null;
				isAudioDownloadActive = false;
				
			}
		}
	}
	
	/// <summary>
	/// Returns true when the current version's file is cached. If the previous version's file
	/// exists, it is deleted and false is returned at once, so that call fetches from the URL.
	/// Example: name "My Song", Version 3 and a URL ending ".mp3" check MySong2.mp3 first, then
	/// MySong3.mp3. Any exception, including one from GetCachePath, is logged and treated as not
	/// cached.
	/// </summary>
	private bool CheckFileInPersistant(bool forAudio)
	{
		
		int preVersion = Version;
		preVersion--;
		
		if (forAudio)
		{
			try
			{
				if (System.IO.File.Exists(GetCachePath(AudioName.Replace(" ",string.Empty) + preVersion.ToString() + AudioUrl.Substring(AudioUrl.Length - 4))))
				{
					System.IO.File.Delete(GetCachePath(AudioName.Replace(" ",string.Empty) + preVersion.ToString() + AudioUrl.Substring(AudioUrl.Length - 4)));
					return false;
				}		
				else if (System.IO.File.Exists(GetCachePath(AudioName.Replace(" ",string.Empty) + Version.ToString() + AudioUrl.Substring(AudioUrl.Length - 4))))
				{
					return true;
				}		
				else
					return false;
			}catch(System.Exception ex)
			{
				Debug.Log("Error File check: " + ex);
				return false;
			}
		}
		else
		{
			try
			{
				if (System.IO.File.Exists(GetCachePath(AudioName.Replace(" ",string.Empty) + preVersion.ToString() + ImageUrl.Substring(ImageUrl.Length - 4))))
				{
					System.IO.File.Delete(GetCachePath(AudioName.Replace(" ",string.Empty) + preVersion.ToString() + ImageUrl.Substring(ImageUrl.Length - 4)));
					return false;
				}		
				else if (System.IO.File.Exists(GetCachePath(AudioName.Replace(" ",string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4))))
				{
					return true;
				}		
				else
					return false;
			}catch(System.Exception ex)
			{
				Debug.Log("Error File check: " + ex);
				return false;
			}
		}
	}
	
	/// <summary>
	/// Trims trailing separators from persistentDataPath, resolves the combined path, and throws
	/// IOException unless the result lies inside that folder; a name such as "../x.png" or an
	/// absolute path is rejected.
	/// </summary>
	private static string GetCachePath(string fileName)
	{
		string baseDir = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
		if (!fullPath.StartsWith(baseDir + Path.DirectorySeparatorChar, System.StringComparison.Ordinal))
			throw new IOException("Cache file is outside the data folder: " + fileName);
		return fullPath;
	}
	

}
