/*
 * Plays and stops an assigned AudioClip when the user taps a play/stop panel. Update turns
 * single-finger touches into taps and holds each tap for half a second, so a second tap in that
 * window cancels both. A tap that survives is raycast from its start position against the panel's
 * collider, and PlayBookAudio toggles playback, the panel texture and the AudioListener.
 * SetAudioClip must supply a clip first, since both branches of PlayBookAudio do nothing without
 * one.
 */
using System.IO;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayAudioFile : MonoBehaviour
{
	private string filename;
	private string mAudioFilename;
	private bool isMyAudioPlaying = false;
	
	private Vector2 mTouchStartPos;
	private bool mTouchMoved = false;
	private float mTimeElapsed = 0;
	private bool mTapped = false;
	private float mTimeElapsedSinceTap = 0;
	
	public GameObject panelPlayBtn;
	
	public AudioListener audioListener;
	
	private AudioClip mAudioClip = null;
	
	public Texture2D playBtnTexture;
	public Texture2D stopBtnTexture;
	
	
	void Start(){
		panelPlayBtn.renderer.material.mainTexture = playBtnTexture;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount > 0) {
			// Only the first touch is examined; its timer restarts at Began and accumulates during
			// every other phase.
			Touch touch = Input.touches [0];
			
			if(touch.phase == TouchPhase.Began) {
				mTouchStartPos = touch.position;
				mTouchMoved = false;
				mTimeElapsed = 0;
			} else {
				mTimeElapsed += Time.deltaTime;
			}
			
			if(touch.phase == TouchPhase.Moved) {
				float distMoved = Vector2.Distance(mTouchStartPos, touch.position);
				if(distMoved > 40) {
					mTouchMoved = true;
				}
			} else if(touch.phase == TouchPhase.Ended) {
				// A tap needs less than 1 second of contact and no move beyond 40 pixels from its
				// start; for example, a touch that drifts 30 pixels and lifts after 0.4 seconds
				// counts.
				if(!mTouchMoved && mTimeElapsed < 1) {
					//recognize the tap after 0.5 seconds
					//if user is tapping for second time within that time then it is a double tap
					if(mTapped) {
						mTapped = false;
					} else {
						//tap
						mTapped = true;
						mTimeElapsedSinceTap = 0;
					}
				}
			}
		
		}//if input.touchcount >0
		
		
		if(mTapped) {
			// The pending tap fires on the first frame at which 0.5 seconds have accumulated and
			// uses the touch's start position; the Vector2 converts to a Vector3 with a z of 0.
			if(mTimeElapsedSinceTap >= 0.5f) {
				StartStopAudioFile(mTouchStartPos);
				mTapped = false;
			} else {
				mTimeElapsedSinceTap += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Used to Start or stop Audio File
	/// </summary>
	/// <param name='screenPoint'>
	/// Screen point.
	/// </param>
	private void StartStopAudioFile(Vector3 screenPoint){		
		
		Ray ray = Camera.main.ScreenPointToRay (screenPoint);
		
		RaycastHit hit = new RaycastHit ();
		if (panelPlayBtn.collider.Raycast (ray, out hit, 10000f)) {
			
			// A clip that played to its end is not playing any more, so the tap plays it again.
			if(isMyAudioPlaying && audio.isPlaying)
			{
				PlayBookAudio(true);
			}else{
				PlayBookAudio(false);
			}
		} 
	
	}
	
	
	public void PlayBookAudio(bool isAudioPlaying)
	{
		// true stops the clip and restores the play texture; false starts the clip only if this
		// AudioSource is not already playing, so a repeated false while playing does nothing.
		if (isAudioPlaying && mAudioClip!=null)
		{
			isMyAudioPlaying = false;
			
			panelPlayBtn.renderer.material.mainTexture = playBtnTexture;	
			
			audioListener.enabled = false;
			audio.Stop ();
			
		} 
		else if (!audio.isPlaying && mAudioClip!=null)
		{
			isMyAudioPlaying = true;
			
			panelPlayBtn.renderer.material.mainTexture = stopBtnTexture;	
			
			audioListener.enabled = true;
			
			audio.PlayOneShot(mAudioClip);
			
		}
	
	}
	
	
	
	
	
	
	/// <summary>
	/// Method to read Audio file from the persistent data folder
	/// </summary>
	/// <returns>
	/// The audio from storage.
	/// </returns>
	private bool ReadAudioFromStorage(){
		filename = "file://" + Application.persistentDataPath  + "/" + mAudioFilename;
		
		if(CheckFileInPersistant(mAudioFilename))
		{
			WWW downloadedFile = new WWW(filename);
							
			if(downloadedFile.error!=null)
			{
				return false;
			}
			
			return true;
			
		}
		
		
		return false;
	}
	
	private bool CheckFileInPersistant(string fileName){
		
		string filenameInPersistent = Application.persistentDataPath  + "/" + fileName;//this means /data/data/com.whateverpackagename.game/persistentdata/Audio/s1.wav
		
		if(File.Exists(filenameInPersistent))
		{
			return true;
		}
		
		return false;		
	}
	
	public void SetAudioClip(AudioClip clip)
	{
		mAudioClip = clip;	
	}
}
