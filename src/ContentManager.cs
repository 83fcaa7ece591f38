/*
 * Drives augmented content for a recognised image target. TargetCreated takes a target id and
 * requests that target's JSON description. The description's fields go into the CloudTargetClass
 * singleton, and exactly one content-type flag is set: video, audio, 3D, social links or
 * all-in-one. Update polls every pending WWW request each frame instead of waiting in coroutines.
 * Downloaded files are cached in the persistent data folder, and SwitchAppState chains follow-up
 * downloads: a video texture before the optional video file, a 3D bundle before an optional dll.
 * Tracking callbacks show, hide or pause the content, and TargetCreated and TargetDeleted must
 * reset the shared flags before the next target loads.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections;

public class ContentManager : MonoBehaviour {

	public Texture LoadingSpinner;
	
	public Texture LoadingBackground;
	
	/// <summary>
	/// Parent whose children named "Video", "Audio", "SocialLinks" and "All_in_one" are looked up
	/// in Start; if any child is missing, Start throws at its Find call.
	/// </summary>
	public GameObject AugmentationObject;

	/// <summary>
	/// Shown while a content download or a custom icon download blocks the view; hidden again when
	/// the content is initialised or the download fails.
	/// </summary>
	public GameObject panelDownloadProgress;
	public GameObject CloseAppPanel;
	public GameObject RescanButtonPanel,ScanHintPanel,VideoHintTextPanel,UtilityPanel;
	
	public UILabel HeaderLabel;
	/// <summary>
	/// Stage reached when a content file is on disk; SwitchAppState uses it to pick the next
	/// download or the final initialisation.
	/// </summary>
	private enum ARState
	{
		VIDEO_TEXTURE_DONE,
		VIDEO_DONE,
		AUDIO_DONE,
		THREE_D_DONE,
		THREE_D_LOAD,
		DLL_FILE_DONE
	}
	
	private enum ThreeD_Type
	{
		STILLED_3D,
		SINGLE_ANIMATION_3D,
		URL_REDIRECTION_3D
	}
	
	
	/// <summary>
	/// True until a target is created and true again after TargetDeleted; Update mirrors it onto
	/// ScanHintPanel every frame.
	/// </summary>
	private bool showHintImage=true;
	private bool dataLoadComplete = false;
	/// <summary>
	/// Set by TargetCreated and cleared once the content of that target is initialised;
	/// InitProjectVariables starts a download only while it is true.
	/// </summary>
	private bool loadFirstTime;
	private string persistantPath;
	/// <summary>
	/// Target id kept so Update can keep calling ParseMetadata_new with it until the metadata
	/// request finishes.
	/// </summary>
	private string mTargetMetadata;
	/// <summary>
	/// Progress of the current content download in the range 0 to 1; Update shows it rounded as a
	/// percentage, e.g. 0.374 becomes "37%".
	/// </summary>
	private float currentProgress;
	/// <summary>
	/// Stage that ContentsDownload passes to SwitchAppState when the file in wwwContentFile has
	/// been written.
	/// </summary>
	private ARState state;
	/// <summary>
	/// While true, Update calls ContentsDownload every frame to poll wwwContentFile.
	/// </summary>
	private bool downloadIsInProgress = false;
	private string mServerUrl;
	private string mFileName;
	
	/// <summary>
	/// Key under which the array of saved video entries is stored inside the file named by
	/// strSavedVideoFileName.
	/// </summary>
	private string JSON_HEADER = "savedVideosDetails";
	private string strSavedVideoFileName = "savedVideos";
	
	/// <summary>
	/// Same pattern for 3D entries: key JSON_HEADER_3D inside the file named by strSaved3DFileName.
	/// </summary>
	private string JSON_HEADER_3D = "saved3DDetails";
	private string strSaved3DFileName = "saved3D";
	
	private bool showVideoTabHint=false;
	
	//ARTarget video variables
	private bool isLoadingTargetData = false;
	/// <summary>
	/// Ensures ParseMetadata_new creates the metadata request only once per target; TargetCreated
	/// clears it so the next target gets a fresh request.
	/// </summary>
	private bool mIsJSONRequested = false;
	private WWW mJsonTargetInfo;
	private GameObject videoGameObject;
	private bool isVideoTypeAR = false;
	private bool mHasBeenFound = false;
	private bool mLostTracking;
	private float mSecondsSinceLost;
	/// <summary>
	/// Shared by ContentsDownload for server downloads and by LoadTextures for reading the cached
	/// texture, so only one of the two can use it at a time.
	/// </summary>
	private WWW wwwContentFile;
	/// <summary>
	/// True while a blocking download runs; Update then hides the scan hint, rescan and utility
	/// panels and shows the progress percentage.
	/// </summary>
	private bool isWaitActive = false;
	private VideoPlayerGlobal playbackBehaviour;
	private WWW wwwGetSavedVideoFile;
	private bool isSavedVideoDownloadActive = false;
	/// <summary>
	/// Entry for the current video, built by WriteVideosToFile and merged into the saved list by
	/// AddVideoDetailsToFile once the file read completes.
	/// </summary>
	private SavedVideoParser mParser;
	private bool isFoundDuplicate;
	
	
	
	//Audio AR variables
	private GameObject audioGameObject;
	private bool isAudioTypeAR = false;
	private PlayAudioFile playAudioFile;
	/// <summary>
	/// Starts false, so Update calls LoadAudioToAudioClip from the first frame, which does nothing
	/// until wwwAudioLoad is assigned; set true when the load succeeds or fails.
	/// </summary>
	private bool isAudioLoadDone;
	private WWW wwwAudioLoad;
	
	
	//3D AR variables
	private GameObject ThreeDGameObject;
	private bool isThreeDTypeAR = false;
	/// <summary>
	/// Same polling guard as isAudioLoadDone, but for wwwThreeDLoad and Load3DObject.
	/// </summary>
	private bool isThreeDLoadDone;
	private bool isDllFileLoadDone;
	private WWW wwwThreeDLoad;
	private ThreeD_Type Three_Dim_Type;
	private WWW wwwGetSaved3DFile;
	private bool isSaved3DDownloadActive = false;
	/// <summary>
	/// Entry for the current 3D target, built by Write3DToFile and merged by Add3DDetailsToFile.
	/// </summary>
	private Saved3DParser mParser3D;
	private bool is3DFoundDuplicate;
	
	//social var
	private GameObject socialLinksGameObject;
	private bool isSocialARType = false;
	/// <summary>
	/// Guards polling of wwwCustomIconLoad by DownloadSocialCustomIcon; preSocialSite clears it
	/// when a custom icon must be fetched.
	/// </summary>
	private bool isCustIconDone;
	private WWW wwwCustomIconLoad;
	
	
	//all in one lvar
	private GameObject allInOneGameObject;
	private bool isAllInOneARType = false;
	/// <summary>
	/// Raw metadata text, kept only for the AllInOne type and handed to AllinOneLoad.ProcessTarget;
	/// other types set it to null.
	/// </summary>
	private string targetJson;

	/// <summary>
	/// Caches the content children of AugmentationObject; TargetCreated and TargetDeleted
	/// null-check these fields before using them.
	/// </summary>
	void Start () {
		
		Screen.orientation = ScreenOrientation.Portrait;
		videoGameObject = AugmentationObject.transform.Find("Video").gameObject;
		audioGameObject = AugmentationObject.transform.Find("Audio").gameObject;
		socialLinksGameObject = AugmentationObject.transform.Find("SocialLinks").gameObject;
		allInOneGameObject = AugmentationObject.transform.Find("All_in_one").gameObject;
		//Initialize the Path for Saving file
		persistantPath = Application.persistentDataPath+"/";
		
		HeaderLabel.text = "Demo Showcase";
	}

	// Update is called once per frame
	void Update () {
		
		// The video hint appears only while a target is tracked and no blocking download runs, and
		// only when none of the non-video type flags is set.
		if(showVideoTabHint && !isWaitActive && !isAudioTypeAR && !isSocialARType && !isThreeDTypeAR && !isAllInOneARType ){
			NGUITools.SetActive(VideoHintTextPanel,true);
			NGUITools.SetActive(UtilityPanel,false);
		}
		else{
			NGUITools.SetActive(VideoHintTextPanel,false);
		}
		
		if(showHintImage){
			NGUITools.SetActive(ScanHintPanel,true);
		}
		else{
			NGUITools.SetActive(ScanHintPanel,false);
		}
		
		// Runs every frame, so video playback is paused whenever the current target is not a video
		// target; StopARVideo also clears mLostTracking.
		if (!isVideoTypeAR)
		{
			StopARVideo();
		}
		
		// Likewise calls StopARAudio every frame while the current target is not an audio target.
		if(!isAudioTypeAR){
			StopARAudio();
		}
		
		
		
		
		
		//Audio threads        
		if (!isAudioLoadDone)
		{
			// The three loaders below are polled each frame until their completion flag is set;
			// each one does nothing while its WWW request is null.
			LoadAudioToAudioClip();
		}
		
		//3D Threads
		if (!isThreeDLoadDone)
		{
			Load3DObject();
		}
		
		//Social Thread
		if(!isCustIconDone){
			DownloadSocialCustomIcon();
		}
		
		// The label is looked up by name every frame while waiting; if no object named
		// "DownloadNotification" exists, GetComponent throws here.
		if (isWaitActive)
		{
		    NGUITools.SetActive(ScanHintPanel,false);
		    NGUITools.SetActive(RescanButtonPanel,false);
		    NGUITools.SetActive(UtilityPanel,false);
			UILabel label= GameObject.Find("DownloadNotification").GetComponent<UILabel>();
			label.text=Mathf.RoundToInt(currentProgress*100)+"%";
		}
        else{
            NGUITools.SetActive(RescanButtonPanel,true);
		}
		
		if (downloadIsInProgress)
		{
			// Poll the active content download; on completion it calls SwitchAppState, which may
			// start the next download in the chain.
			ContentsDownload();
		}

		if (isLoadingTargetData)
		{
			// TargetCreated made the first call, which created the request; these repeated calls
			// only check whether it has finished.
			ParseMetadata_new(mTargetMetadata);
		}

		if (isVideoTypeAR)
		{
    
		}
		//exc button handling
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			
			// The Escape key, which is also the Android back button, opens the close-app
			// confirmation panel.
			NGUITools.SetActive(CloseAppPanel,true);
		}
		
		if(isSavedVideoDownloadActive){
			// Completes the merge of the saved-video list after WriteVideosToFile starts reading
			// the existing file.
			GetVideoDetailsFromFile();
		}
		
		if(isSaved3DDownloadActive){
			Get3DDetailsFromFile();
		}
	}
	
	
	// main function called from unity3d
	public void TargetCreated(String targetMetadata){
		
		isVideoTypeAR = false;
		isAudioTypeAR = false;
		isThreeDTypeAR = false;
		showHintImage = false;
		showVideoTabHint=false;
		isSocialARType = false;
		isAllInOneARType = false;
		if (videoGameObject != null)
		{
			
            
			videoGameObject.SetActiveRecursively(false);
			
		}
		
		if (audioGameObject != null)
		{
			audioGameObject.SetActiveRecursively(false);
		}
		
		if (ThreeDGameObject != null)
		{
			Destroy3DObject();
		}
		
		if(socialLinksGameObject != null){
			socialLinksGameObject.SetActiveRecursively(false);
		}
		
		if(allInOneGameObject != null){
			DestroyAllInOne();
		}
		
		
		mIsJSONRequested = false;
		mTargetMetadata = targetMetadata;
		ParseMetadata_new(targetMetadata);
		isLoadingTargetData = true;
		loadFirstTime = true;
		
	}
	
	
	/// <summary>
	/// Clears all type flags and stops content download polling and the wait state, so Update stops
	/// showing progress and shows the scan hint again. Previous content is hidden or destroyed the
	/// same way as in TargetCreated.
	/// </summary>
	public void TargetDeleted(){
		
		isVideoTypeAR = false;
		isAudioTypeAR = false;
		isThreeDTypeAR = false;
		downloadIsInProgress = false;
		dataLoadComplete = false;
		showHintImage = true;
		showVideoTabHint=false;
		isSocialARType = false;
		isAllInOneARType = false;
		
		if (videoGameObject != null)
		{
            
			videoGameObject.SetActiveRecursively(false);
			
		}
		
		if (audioGameObject != null)
		{
			audioGameObject.SetActiveRecursively(false);
		}
		
		if (ThreeDGameObject != null)
		{
			Destroy3DObject();
		}
		
		if(socialLinksGameObject != null){
			socialLinksGameObject.SetActiveRecursively(false);
		}
		if(allInOneGameObject != null){
			DestroyAllInOne();
		}
		
		isWaitActive = false;
		NGUITools.SetActive(panelDownloadProgress,false);
		
	}

	public void HideObject(){
		CommonMethods.GameObjectVisibillity(AugmentationObject,false);
	}

	public void SetIsShowingMenu(bool isShowing) {
		
	}
	
	
	
	/// <summary>
	/// Looks up any VideoPlayerGlobal in the scene; the local variable hides the playbackBehaviour
	/// field. When that player has AutoPlay set, it is played from position 0. 3D and all-in-one
	/// content are made visible only if they are the current type.
	/// </summary>
	public void OnTrackingFound()
	{
		showVideoTabHint=true;
		mHasBeenFound = true;
		mLostTracking = false;
		
		VideoPlayerGlobal playbackBehaviour = (VideoPlayerGlobal)UnityEngine.Object.FindObjectOfType(typeof(VideoPlayerGlobal));
		if (playbackBehaviour != null && playbackBehaviour.AutoPlay == true)
		{
			playbackBehaviour.VideoPlayer.Play(true, 0);
			
		}
		
		if (isThreeDTypeAR)
		{
			
			CommonMethods.GameObjectVisibillity(ThreeDGameObject,true);
		}
		
		if(isAllInOneARType){
			CommonMethods.GameObjectVisibillity(allInOneGameObject,true);
		}
		
	}

	
	/// <summary>
	/// Stops audio, hides 3D and all-in-one content, and hides the video hint; video is not paused
	/// here but by Update through StopARVideo when the type changes.
	/// </summary>
	public void OnTrackingLost()
	{
		if(isAudioTypeAR){
			StopARAudio();
		}
		if (isThreeDTypeAR)
		{
			CommonMethods.GameObjectVisibillity(ThreeDGameObject,false);
			
		}
		
		if(isAllInOneARType){
			CommonMethods.GameObjectVisibillity(allInOneGameObject,false);
		}
		
		showVideoTabHint=false;
		mLostTracking = true;
		mSecondsSinceLost = 0;
		
	}

	/// <summary>
	/// Pauses only when the cached player is currently PLAYING, so calling it every frame from
	/// Update is harmless while nothing plays.
	/// </summary>
	private void StopARVideo()
	{
		if (playbackBehaviour != null && playbackBehaviour.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
		{
			playbackBehaviour.VideoPlayer.Pause();
		}
		mLostTracking = false;
	}
	
	private void StopARAudio()
	{
		if(playAudioFile != null){
			playAudioFile.PlayBookAudio(true);
		}
	}
	
	
	/// <summary>
	/// Dispatches to the starter for whichever single type flag is set; the else-if chain starts at
	/// most one, and nothing starts once loadFirstTime is false.
	/// </summary>
	void InitProjectVariables()
	{
		if (isVideoTypeAR && loadFirstTime)
		{
			preDownloadVideo();
		}
		else if(isAudioTypeAR && loadFirstTime){
			preDownloadAudio();
		}
		else if(isThreeDTypeAR && loadFirstTime){
			preDownloadThreeD();
		}
		else if(isSocialARType && loadFirstTime){
			preSocialSite();
		}
		else if(isAllInOneARType && loadFirstTime){
			preAllInOne();
		}
		
	}
	
	/// <summary>
	/// TargetFound and TargetLost forward to the tracking handlers only for video targets.
	/// </summary>
	void TargetFound()
	{
		if (isVideoTypeAR)
		{
			OnTrackingFound();
		}
	}
	
	void TargetLost()
	{
		if (isVideoTypeAR)
		{
			OnTrackingLost();
		}
		
	}
	
	void ShowObject()
	{
		CommonMethods.GameObjectVisibillity(AugmentationObject,true);
	}
	
	/// <summary>
	/// Returns true only when the name resolves inside the persistent data folder and the file
	/// exists there; null or empty names give false.
	/// </summary>
	bool CheckFileInPersistant(string fileName){
		
		if(!IsInsidePersistentFolder(fileName)){
			return false;
		}
		string destPath =  Application.persistentDataPath + "/" +fileName;
		if (File.Exists(destPath)){
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Resolves the combined path and requires it to start with the folder path. The separator is
	/// appended first so that a sibling such as ".../filesX" does not pass as a prefix of
	/// ".../files". For example, "../x.png" resolves outside the folder and gives false. Any
	/// exception from path resolution, such as invalid characters, also gives false.
	/// </summary>
	private bool IsInsidePersistentFolder(string fileName){
		if(string.IsNullOrEmpty(fileName)){
			return false;
		}
		try{
			string basePath = Path.GetFullPath(Application.persistentDataPath);
			if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())){
				basePath += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
			return fullPath.StartsWith(basePath, StringComparison.Ordinal);
		}catch(Exception){
			return false;
		}
	}
	
	/// <summary>
	/// The url, file name and stage are stored in fields because ContentsDownload reads them on
	/// later frames. If the file is already cached, no request is made and SwitchAppState runs
	/// immediately in the same call, so a cached chain can complete synchronously. Otherwise the
	/// first poll runs before downloadIsInProgress is set.
	/// </summary>
	void InitDownlodProcess(string serverUrl,string fileName,ARState rState){
		mServerUrl = serverUrl;
		mFileName = fileName;
		state = rState;
		if(!IsInsidePersistentFolder(mFileName)){
			ErrorMsg.New("Error Download Contents","Invalid file name");
			print("Contents Download Error:- invalid file name " + mFileName);
			return;
		}
		if(!CheckFileInPersistant(mFileName)){
			wwwContentFile = new WWW(mServerUrl);
			ContentsDownload();
			downloadIsInProgress = true;
		}
		else{
			SwitchAppState(state);
			
		}
	}
	
	/// <summary>
	/// Parses a pipe-separated list of key=value pairs, e.g. "ARTYPE=VIDEO|TargetName=abc" sets the
	/// video flag and the target name. Each pair is split on '=' and only the first two pieces are
	/// used.
	/// </summary>
	private void ParseMetadata(String inputparam){
		
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		//store everything in the CloudTargetClass
		if(inputparam == null || inputparam.Length <= 0 ){
			Debug.Log("input param incorrect values");
			return;
		}
		char[] delimiterChars = { '|' };
        char[] delimiterCharsContentUrl = { '=' };
		string[] words = inputparam.Split (delimiterChars);
		  
		foreach (string s in words){
			
			string[] child = s.Split(delimiterCharsContentUrl);
			
			if(child[0].CompareTo("ARTYPE") == 0){
				if(child[1].CompareTo("VIDEO") == 0){
					isVideoTypeAR = true;						
					isAudioTypeAR = false;
				}
				else if(child[1].CompareTo("AUDIO") == 0){
					isVideoTypeAR = false;
					isAudioTypeAR = true;
				}
				targetClass.setARType(child[1]);
			}
			
			else if(child[0].CompareTo("URLVIDEO") == 0){
				targetClass.setVideoUrl(child[1]);
			}
			else if(child[0].CompareTo("TargetName") == 0){
				targetClass.setTargetName(child[1]);
			}
			else if(child[0].CompareTo("TextureUrl") == 0){
				targetClass.setTextureUrl(child[1]);
			}
			else if(child[0].CompareTo("EnablePelviviaScript") == 0){
				// The flag defaults to false and becomes true only when the value is exactly
				// "true".
				targetClass.setEnablePelviviaScript(false);
				if(child[1].CompareTo("true") == 0){
					targetClass.setEnablePelviviaScript(true);
				}
			}
			else if(child[0].CompareTo("isAutoPlay") == 0){
				if(child[1].CompareTo("true") == 0){
					targetClass.setIsAutoPlay(true);
				}
				else{
					targetClass.setIsAutoPlay(false);
				}
			}
			else if(child[0].CompareTo("URLAUDIO") == 0){
				targetClass.setAudioUrl(child[1]);
			}
		}
	}
	
	/// <summary>
	/// Polled parser for the target's JSON description. The request is created once per target.
	/// When its progress reaches 1, the "targetDetails" object fills CloudTargetClass according to
	/// its AR type and sets the matching flag. An unknown type leaves every flag false, as reset by
	/// TargetCreated, so InitProjectVariables starts nothing. Null or empty input logs and returns.
	/// </summary>
	private void ParseMetadata_new(String inputparam){
		
		 
		if(inputparam == null || inputparam.Length <= 0 ){
			Debug.Log("input param incorrect values");
			return;
		}	
        
		
		// The id is appended verbatim with a ".txt" suffix, so id "abc" requests the file
		// "abc.txt" under the TargetAdmin path.
		string url = "http://ar-content.example/server/Showcase/AR/Default/TargetAdmin/" 
							+ inputparam 
							+ ".txt";
		
		if(!mIsJSONRequested){
			mJsonTargetInfo = new WWW(url);
			mIsJSONRequested = true;
		}
		
		// Until the request has finished, the call returns without doing anything and Update calls
		// again next frame.
		if(mJsonTargetInfo.progress >= 1.0f){
						
			if(mJsonTargetInfo.error == null){
				
				JSON json = new JSON();
				json.serialized = mJsonTargetInfo.text;
				TargetARParser jsonTargetArticle = (TargetARParser)json.ToJSON("targetDetails") ;
				
				CloudTargetClass.getInstance().setARType(jsonTargetArticle.getArType());
				CloudTargetClass.getInstance().setTargetName(jsonTargetArticle.getTargetName());
				// AllInOne stores only the type and name in the singleton; its raw JSON text is
				// kept in targetJson for AllinOneLoad.
				if(jsonTargetArticle.getArType().CompareTo("AllInOne")==0){
					targetJson=mJsonTargetInfo.text;
					isVideoTypeAR = false;
					isAudioTypeAR = false;
					isThreeDTypeAR = false;
					isSocialARType =false;
					isAllInOneARType = true;
				}
				else if(jsonTargetArticle.getArType().CompareTo("VIDEO") == 0){
					//set video specific vars
					
					CloudTargetClass.getInstance().setVideoUrl(jsonTargetArticle.getVideoUrl());
					// The extension is the last four characters of the video URL, e.g.
					// ".../clip.mp4" gives ".mp4"; it names the cached video file.
					CloudTargetClass.getInstance().setVideoExtension(jsonTargetArticle.getVideoUrl().Substring(jsonTargetArticle.getVideoUrl().Length - 4));
					CloudTargetClass.getInstance().setTextureUrl(jsonTargetArticle.getTextureUrl());
					// The download-to-device value is stored as EnablePelviviaScript; when true,
					// SwitchAppState downloads the video file after the texture.
					CloudTargetClass.getInstance().setEnablePelviviaScript(jsonTargetArticle.getDownloadToDevice());
					CloudTargetClass.getInstance().setIsAutoPlay(jsonTargetArticle.getIsAutoPlay());
					
					targetJson = null;
					isVideoTypeAR = true;
					isAudioTypeAR = false;
					isThreeDTypeAR = false;
					isSocialARType = false;
					isAllInOneARType = false;
				}else if(jsonTargetArticle.getArType().CompareTo("AUDIO") == 0){
					//set audio specific vars
					CloudTargetClass.getInstance().setAudioUrl(jsonTargetArticle.getAudioUrl());
					
					targetJson = null;
					isVideoTypeAR = false;
					isAudioTypeAR = true;
					isThreeDTypeAR = false;
					isSocialARType = false;
					isAllInOneARType = false;
				}else if(jsonTargetArticle.getArType().CompareTo("3D") == 0){
					//set 3d specific vars
					CloudTargetClass.getInstance().setTypeIndex(jsonTargetArticle.getTypeIndex());
					CloudTargetClass.getInstance().setBundleURL(jsonTargetArticle.getBundleUrl());
					CloudTargetClass.getInstance().setAssetName(jsonTargetArticle.getAssetName());
					CloudTargetClass.getInstance().setDllFileUrl(jsonTargetArticle.getDllFileUrl());
					CloudTargetClass.getInstance().setDllFileName(jsonTargetArticle.getDllFileName());
					CloudTargetClass.getInstance().setDllclassName(jsonTargetArticle.getClassName());
					CloudTargetClass.getInstance().setPosition(jsonTargetArticle.getPosition());
					CloudTargetClass.getInstance().setScaleLocal(jsonTargetArticle.getScale());
					CloudTargetClass.getInstance().setRotation(jsonTargetArticle.getRotation());
					CloudTargetClass.getInstance().setImageUrl(jsonTargetArticle.getImageUrl());
					CloudTargetClass.getInstance().setWebUrl(jsonTargetArticle.getWebUrl());
					CloudTargetClass.getInstance().setAnimationName(jsonTargetArticle.getAnimationName());
					CloudTargetClass.getInstance().setSavedScale(jsonTargetArticle.getSavedScale());
					
					targetJson = null;
					isVideoTypeAR = false;
					isAudioTypeAR = false;
					isThreeDTypeAR = true;
					isSocialARType = false;
					isAllInOneARType = false;
				}else if(jsonTargetArticle.getArType().CompareTo("SOCIALLINKS") == 0){
					//set sociallinks var
					CloudTargetClass.getInstance().SetShowFacebook(jsonTargetArticle.getShowFacebook());
					CloudTargetClass.getInstance().SetFacebookLink(jsonTargetArticle.getFacebookUrl());
					
					CloudTargetClass.getInstance().SetShowTwitter(jsonTargetArticle.getShowTwitter());
					CloudTargetClass.getInstance().SetTwitterLink(jsonTargetArticle.getTwitterUrl());
					
					CloudTargetClass.getInstance().SetShowGooglePlus(jsonTargetArticle.getShowGooglePlus());
					CloudTargetClass.getInstance().SetGooglePlusLink(jsonTargetArticle.getGooglePlusUrl());
					
					CloudTargetClass.getInstance().SetShowLinkedIn(jsonTargetArticle.getShowLinkedIn());
					CloudTargetClass.getInstance().SetLinkedInLLink(jsonTargetArticle.getLinkedInUrl());
					
					CloudTargetClass.getInstance().SetShowYoutube(jsonTargetArticle.getShowYoutube());
					CloudTargetClass.getInstance().SetYoutubeLink(jsonTargetArticle.getYoutubeUrl());

					CloudTargetClass.getInstance().SetShowCustom(jsonTargetArticle.getShowCustom());
					CloudTargetClass.getInstance().SetCustomLink(jsonTargetArticle.getCustomUrl());
					CloudTargetClass.getInstance().SetCustomIconLink(jsonTargetArticle.getCustomIconUrl());
					
					targetJson = null;
					isVideoTypeAR = false;
					isAudioTypeAR = false;
					isThreeDTypeAR = false;
					isSocialARType = true;
					isAllInOneARType =false;
				}
				// InitProjectVariables starts the type's content, and then polling stops because
				// isLoadingTargetData is cleared.
				InitProjectVariables();
				isLoadingTargetData = false;
			}else{
				ErrorMsg.New("Error Loading Metadata",mJsonTargetInfo.error);
				Debug.LogError("Error downloading json");
				isLoadingTargetData = false;
				return;
			}
		}
		
	}
	
	/// <summary>
	/// Polled each frame. It copies progress to currentProgress, writes the finished file to
	/// persistantPath plus mFileName, and reports the stored stage. SwitchAppState may start the
	/// next download, which replaces wwwContentFile, mFileName and state. While the request is
	/// neither done nor failed, the method keeps waiting. On error, polling and the wait state end.
	/// </summary>
	void ContentsDownload(){
		
		if(wwwContentFile != null){

			currentProgress = wwwContentFile.progress;
			print("ContentsDownlod Path: "+ mServerUrl + "  Down:- " + wwwContentFile.progress);
			if(wwwContentFile.error == null && wwwContentFile.isDone)
			{
				print("Path: " + persistantPath + mFileName);
				File.WriteAllBytes(persistantPath+mFileName,wwwContentFile.bytes);					
				SwitchAppState(state);
			}
			else if(wwwContentFile.error != null){
				ErrorMsg.New("Error Download Contents",wwwContentFile.error);
				print("Contents Download Error:-" + wwwContentFile.error);
				wwwContentFile = null;
				downloadIsInProgress = false;
				isWaitActive = false;
				NGUITools.SetActive(panelDownloadProgress,false);
			}
		}
	}
	
	/// <summary>
	/// Decides the next step after a file is on disk. Video: the texture (name.png) is done first;
	/// when downloading to the device is enabled, the video file name plus extension follows, then
	/// InitVideoVariables, otherwise it initialises straight away and streams from the URL. 3D:
	/// after the bundle, a dll named after the dll file name plus ".dll" is fetched only when both
	/// the dll name and the dll URL are non-empty, then Init3DObjectVariables. Each final branch
	/// clears downloadIsInProgress.
	/// </summary>
	void SwitchAppState(ARState state){
		
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		switch (state)
		{
		case ARState.VIDEO_TEXTURE_DONE:
			if(targetClass.getEnablePelviviaScript()){
				InitDownlodProcess(targetClass.getVideoUrl(),targetClass.getTargetName()+targetClass.getVideoExtension(), ARState.VIDEO_DONE);
			}else{
				downloadIsInProgress = false;
				InitVideoVariables();
			}
			
			break;
		case ARState.VIDEO_DONE:
			downloadIsInProgress = false;
			InitVideoVariables();
			break;
		
		case ARState.AUDIO_DONE:
			downloadIsInProgress = false;
			InitAudioVariables();
			break;
			
		case ARState.THREE_D_DONE:
			isDllFileLoadDone =false;
			if(!targetClass.getDllFileName().Equals(string.Empty) && !targetClass.getDllFileUrl().Equals(string.Empty)){
				InitDownlodProcess(targetClass.getDllFileUrl(),targetClass.getDllFileName() + ".dll", ARState.DLL_FILE_DONE);
			}else{
				downloadIsInProgress = false;
				Init3DObjectVariables();
			}
			
			break;
			
		
			
		case ARState.DLL_FILE_DONE:
			isDllFileLoadDone =true;
			downloadIsInProgress = false;
			Init3DObjectVariables();
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Pauses every VideoPlayerGlobal in the scene that is playing, except the one passed in.
	/// </summary>
	private void PauseOtherVideos(VideoPlayerGlobal currentVideo)
	{
        VideoPlayerGlobal[] videoPlaybackBehaviours = (VideoPlayerGlobal[])UnityEngine.Object.FindObjectsOfType(typeof(VideoPlayerGlobal));
		for (int i = 0; i < videoPlaybackBehaviours.Length; i++)
		{
			if (videoPlaybackBehaviours[i] != currentVideo && videoPlaybackBehaviours[i].CurrentState == VideoPlayerHelper.MediaState.PLAYING)
			{
				videoPlaybackBehaviours[i].VideoPlayer.Pause();
			}
		}
	}
	
	/// <summary>
	/// Records the video in the saved list, ends the wait state, and then loads the cached texture
	/// in a coroutine that sets the player's path and starts playback.
	/// </summary>
	void InitVideoVariables()
	{
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		
		String ClientName = "Demo Showcase";
		
		WriteVideosToFile(targetClass.getVideoUrl(), targetClass.getTextureUrl(), targetClass.getEnablePelviviaScript(), targetClass.getTargetName(), ClientName);
		
		isWaitActive = false;
		NGUITools.SetActive(panelDownloadProgress,false);

		playbackBehaviour = videoGameObject.GetComponent<VideoPlayerGlobal>();
		StartCoroutine(LoadTextures(targetClass.getTargetName() + ".png", playbackBehaviour, targetClass));
		
	}
	
	/// <summary>
	/// The texture must be downloaded before anything else for video targets; it is cached as the
	/// target name plus ".png".
	/// </summary>
	void preDownloadVideo(){
		
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		
		NGUITools.SetActive(panelDownloadProgress,true);
		isWaitActive = true;
		InitDownlodProcess(targetClass.getTextureUrl(),targetClass.getTargetName()+".png", ARState.VIDEO_TEXTURE_DONE);
	}
	
	IEnumerator LoadTextures(string fileName,VideoPlayerGlobal playbackBehaviour,CloudTargetClass targetClass)
	{
		if(CheckFileInPersistant(fileName)){
			print("LoadTextures Path: file://" + persistantPath + fileName);
	 		wwwContentFile = new WWW ("file://"+ persistantPath +  fileName);
	 		yield return wwwContentFile;
			if(wwwContentFile.error == null && wwwContentFile.isDone)
			{
				Texture2D texture2D = new Texture2D(512,512,TextureFormat.RGBA32,false);  
				wwwContentFile.LoadImageIntoTexture(texture2D);
				if(targetClass.getEnablePelviviaScript()){
					playbackBehaviour.SetPath(targetClass.getTargetName()+targetClass.getVideoExtension(),targetClass.getIsAutoPlay(),targetClass.getEnablePelviviaScript());	
				}else{
					playbackBehaviour.SetPath(targetClass.getVideoUrl(),targetClass.getIsAutoPlay(),targetClass.getEnablePelviviaScript());
				}
				loadFirstTime = false;
				dataLoadComplete = true;
	
				if (videoGameObject != null)
				{
					videoGameObject.SetActiveRecursively(true);
					playbackBehaviour.VideoPlayer.Play(true, 0);
				}
				wwwContentFile = null;
				
			}
			else if(wwwContentFile.error != null){
				ErrorMsg.New("Error Loading Video Texture.",wwwContentFile.error);
				print("Error:-" + wwwContentFile.error);
			}
		}else{
			print("Video Texture not in Local: file://" + persistantPath + fileName);
		}
		
	}
	
	/// <summary>
	/// When the saved list file exists, the new entry is built as mParser and the file is read
	/// asynchronously. The merge happens later, in AddVideoDetailsToFile, when Update sees the read
	/// finish. When no file exists, a new file is written holding a one-element array under
	/// JSON_HEADER.
	/// </summary>
	void WriteVideosToFile(String videoUrl, String savedTextureUrl, bool isSaveToDevice, string targetName, string clientName){
		JSON jsonSingleVideo = new JSON();
		
		
		if(CheckFileInPersistant(strSavedVideoFileName)){
			try{
				jsonSingleVideo[JSON_HEADER] = (JSON) new SavedVideoParser(videoUrl, savedTextureUrl, isSaveToDevice, targetName, clientName);
				
				Debug.Log("asdasd:- " + jsonSingleVideo.serialized);
				
				// The entry is stored under JSON_HEADER and read back, which yields mParser as a
				// SavedVideoParser ready for comparison and serialisation.
				mParser = (SavedVideoParser) jsonSingleVideo.ToJSON(JSON_HEADER);
			}catch(Exception e){
				ErrorMsg.New("JSON parsing",e.Message);
			}
			wwwGetSavedVideoFile = new WWW("file://" + Application.persistentDataPath + "/" + strSavedVideoFileName);
			isSavedVideoDownloadActive = true;
			
		}else{
			jsonSingleVideo[JSON_HEADER] = new JSON[] { (JSON) new SavedVideoParser(videoUrl, savedTextureUrl, isSaveToDevice, targetName, clientName) };
			WriteVideoDetailsToFie(jsonSingleVideo);
		}
	}
	
	/// <summary>
	/// Polled while isSavedVideoDownloadActive; success and failure both clear the request and the
	/// flag, so the merge runs at most once per read.
	/// </summary>
	void GetVideoDetailsFromFile(){
		
		
		if(wwwGetSavedVideoFile != null){
			if(wwwGetSavedVideoFile.error == null && wwwGetSavedVideoFile.isDone)
			{
				Debug.Log("URL:-" + wwwGetSavedVideoFile.url + " ,Progress:- " + wwwGetSavedVideoFile.progress);
				
				AddVideoDetailsToFile(wwwGetSavedVideoFile.text);
				wwwGetSavedVideoFile = null;
				isSavedVideoDownloadActive = false;
			}
			else if(wwwGetSavedVideoFile.error != null){
				ErrorMsg.New("Error Loading video from device.", wwwGetSavedVideoFile.error);
				
				wwwGetSavedVideoFile = null;
				isSavedVideoDownloadActive = false;
			}
		}
	}
	
	
	/// <summary>
	/// Entries are de-duplicated by texture URL. If the file holds entries with textures A and B, a
	/// new entry with B is found as a duplicate and the file is rewritten with the same two
	/// entries; a new entry with C is appended, giving three. If parsing fails, nothing is written.
	/// </summary>
	void AddVideoDetailsToFile(string strVideo){
		
		isFoundDuplicate = false;
		ArrayList savedVideoList = ParseVideo(strVideo);
		if(savedVideoList == null){
			return;
		}
		
		foreach (object item in savedVideoList) {
			SavedVideoParser temp = (SavedVideoParser)item;
			if(temp.getTextureUrl().Equals(mParser.getTextureUrl())){
	
				isFoundDuplicate = true;
				Debug.Log("Duplicate Entry :" + temp.getTextureUrl());
				break;
			}
			
			Debug.Log("GOt this :" + temp.getTextureUrl());
		}
		
		if(!isFoundDuplicate){
			Debug.Log("Adding new Entry.");
			savedVideoList.Add(mParser);
		}
		
		SavedVideoParser[] savedVideosArray = new SavedVideoParser[savedVideoList.Count];
		savedVideoList.CopyTo( savedVideosArray );
			
		JSON json = SavedVideoParser.toJSON(savedVideosArray);
		
		Debug.Log("JSON dsfsdf :- " + json.serialized);
		WriteVideoDetailsToFie(json);
		
	}
	
	
	/// <summary>
	/// Returns the entries in file order, or null after showing the error when the text is not a
	/// valid array under JSON_HEADER.
	/// </summary>
	ArrayList ParseVideo(string str){
		
		ArrayList list = new ArrayList();
		
		SavedVideoParser[] savedVideoArray = null;
		try{
			
			
			savedVideoArray = SavedVideoParser.Array(new JSON{serialized=str}.ToArray<JSON>(JSON_HEADER));
	
			foreach (SavedVideoParser item in savedVideoArray) {
				list.Add(item); 
			}
			
		}catch(Exception e){
			ErrorMsg.New("JSON parsing", e.Message);
			return null;
		}
		return list;
	}
	
	/// <summary>
	/// Overwrites the whole saved-video file with UTF-8 JSON; write errors are only logged.
	/// </summary>
	void WriteVideoDetailsToFie(JSON json){
		try{
			Debug.Log("Writing :- " + json.serialized);
			string destPath = Application.persistentDataPath + "/" + strSavedVideoFileName;
			System.IO.File.WriteAllBytes(destPath, Encoding.UTF8.GetBytes(json.serialized));
		}catch(Exception e){
			Debug.Log("Erro Writing JSON to File:- " + e.Message);
		}
	}
	
	
	/// <summary>
	/// Audio is cached as the target name plus ".mp3"; AUDIO_DONE then leads to InitAudioVariables.
	/// </summary>
	void preDownloadAudio(){
		
		CloudTargetClass targetClass = CloudTargetClass.getInstance();

		NGUITools.SetActive(panelDownloadProgress,true);
		isWaitActive = true;
		InitDownlodProcess(targetClass.getAudioUrl(),targetClass.getTargetName()+".mp3",ARState.AUDIO_DONE);
	}
	
	void InitAudioVariables()
	{
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		
		isWaitActive = false;
		NGUITools.SetActive(panelDownloadProgress,false);
		
		if(audioGameObject != null)
		{
			audioGameObject.SetActiveRecursively(true);
		}
		playAudioFile = audioGameObject.GetComponent <PlayAudioFile>();
		if(CheckFileInPersistant(targetClass.getTargetName()+".mp3")){
	 		wwwAudioLoad = new WWW ("file://"+ persistantPath +  targetClass.getTargetName()+".mp3");
			isAudioLoadDone = false;
		}
		loadFirstTime = false;
		dataLoadComplete = true;
	}
	
	/// <summary>
	/// Sets isAudioLoadDone on success or error, which stops Update from polling this request
	/// again.
	/// </summary>
	void LoadAudioToAudioClip()
	{
		if(wwwAudioLoad != null)
		{
			print("Audio Looading " + wwwAudioLoad.progress);
			if(wwwAudioLoad.error == null && wwwAudioLoad.isDone)
			{
				playAudioFile.SetAudioClip(wwwAudioLoad.audioClip);
				isAudioLoadDone = true;
			}
			else if(wwwAudioLoad.error != null){
	
			    isAudioLoadDone = true;
				ErrorMsg.New("Audio Load Error.", wwwAudioLoad.error);
			}
		}
	}
	
	public void CloseDialog(){
		NGUITools.SetActive(CloseAppPanel,false);
	}
	public void ShowCloseDialog(){
		NGUITools.SetActive(CloseAppPanel,true);
	}

	public void CloseApp(){
            Application.Quit();
        }
	
	/// <summary>
	/// A 3D download needs a non-empty asset name and bundle URL; otherwise both generators return
	/// null and only an error is shown.
	/// </summary>
	void preDownloadThreeD(){
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		
		NGUITools.SetActive(panelDownloadProgress,true);
		isWaitActive = true;
		if(GenerateBundlePath()==null || GenerateAssetName(targetClass)==null){
			ErrorMsg.New("Error","Download Error");
		}else{
			InitDownlodProcess(GenerateBundlePath(),GenerateAssetName(targetClass), ARState.THREE_D_DONE);
		}
		
	}
	
	/// <summary>
	/// Removes any previous 3D instance, records the target in the saved 3D list, and starts
	/// loading the cached bundle; Load3DObject instantiates it on a later frame.
	/// </summary>
	void Init3DObjectVariables()
	{
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		
		isWaitActive = false;
		NGUITools.SetActive(panelDownloadProgress,false);
		
		if (ThreeDGameObject != null)
		{
			Destroy3DObject();
		}
		
		Write3DToFile(targetClass);
		
		if(CheckFileInPersistant(GenerateAssetName(targetClass))){
		
			wwwThreeDLoad = null;
			wwwThreeDLoad = new WWW ("file://"+ persistantPath +  GenerateAssetName(targetClass));
			isThreeDLoadDone = false;
		}
		loadFirstTime = false;
		dataLoadComplete = true;
		
	}
	
	/// <summary>
	/// Appends ".android.unity3d" to the bundle URL, e.g. ".../car" becomes
	/// ".../car.android.unity3d"; returns null unless the asset name and the bundle URL are both
	/// non-empty.
	/// </summary>
	string GenerateBundlePath(){
		
		string generatedBundleURL = null;
		
		if(CloudTargetClass.getInstance().getAssetName()!=null && CloudTargetClass.getInstance().getAssetName().Length>0&&
				CloudTargetClass.getInstance().getBundleURL()!=null && CloudTargetClass.getInstance().getBundleURL().Length>0){
			generatedBundleURL = CloudTargetClass.getInstance().getBundleURL()+".android.unity3d";
		}
		
		Debug.Log("generatedBundleURL:- " + generatedBundleURL);
		return generatedBundleURL;
	}
	
	/// <summary>
	/// The cached bundle is named after the target, e.g. target "t1" gives "t1.android.unity3d",
	/// but it has the same non-empty requirement as GenerateBundlePath.
	/// </summary>
	string GenerateAssetName(CloudTargetClass targetClass){
		
		string generatedAssetName = null;
		
		if(targetClass.getAssetName()!=null && targetClass.getAssetName().Length>0&&
				targetClass.getBundleURL()!=null && targetClass.getBundleURL().Length>0){
			
			generatedAssetName = targetClass.getTargetName()+".android.unity3d";
		}
		
		Debug.Log("generatedAssetName:- " + generatedAssetName);
		return generatedAssetName;
	}
	
	/// <summary>
	/// Polled until the bundle request finishes. The asset is loaded by name, and its type index
	/// selects the setup: 1 is plain, 2 adds AnimationHelper, 3 adds webLinkHelper and gives it the
	/// web URL. Components are added to the loaded asset before Instantiate, so the clone carries
	/// them. Other type indexes instantiate nothing.
	/// </summary>
	void Load3DObject()
	{
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		
		if(wwwThreeDLoad != null)
		{
			print("3D Looading " + wwwThreeDLoad.progress);
			if(wwwThreeDLoad.error == null && wwwThreeDLoad.isDone)
			{
				
				Destroy3DObject();
				
				AssetBundle returnAssetBundle = null;
				
				returnAssetBundle = wwwThreeDLoad.assetBundle;
               
				GameObject gameObjectsPreLoaded = (GameObject) returnAssetBundle.Load(targetClass.getAssetName());
				
				if(targetClass.getTypeIndex() == 1){
					
					//Still 3D
					ThreeDGameObject = (GameObject) Instantiate(gameObjectsPreLoaded, targetClass.getPosition(), targetClass.getRotation());
					ThreeDGameObject.transform.localScale = targetClass.getScaleLocal();
					ThreeDGameObject.transform.position = targetClass.getPosition();
					ThreeDGameObject.transform.rotation = targetClass.getRotation();
				
				}else if(targetClass.getTypeIndex() == 2){
					
					gameObjectsPreLoaded.AddComponent<AnimationHelper>();
					ThreeDGameObject = (GameObject) Instantiate(gameObjectsPreLoaded, targetClass.getPosition(), targetClass.getRotation());
					ThreeDGameObject.transform.localScale = targetClass.getScaleLocal();
					ThreeDGameObject.transform.position = targetClass.getPosition();
					ThreeDGameObject.transform.rotation = targetClass.getRotation();
				
				}else if(targetClass.getTypeIndex() == 3){
					
					gameObjectsPreLoaded.AddComponent<webLinkHelper>();
					ThreeDGameObject = (GameObject) Instantiate(gameObjectsPreLoaded, targetClass.getPosition(), targetClass.getRotation());
					ThreeDGameObject.transform.localScale = targetClass.getScaleLocal();
					ThreeDGameObject.transform.position = targetClass.getPosition();
					ThreeDGameObject.transform.rotation = targetClass.getRotation();
					
					webLinkHelper webLink = ThreeDGameObject.GetComponent<webLinkHelper>();
					webLink.setWebLink(ThreeDGameObject, targetClass.getWebUrl());
					
				}
				
				// Unload(false) frees the bundle but keeps objects already instantiated from it.
				returnAssetBundle.Unload(false);
				isThreeDLoadDone = true;
			}
			else if(wwwThreeDLoad.error != null){
				isThreeDLoadDone = true;
				ErrorMsg.New("3D Load Error.", wwwThreeDLoad.error);
				
			}
		}
	}
	
	/// <summary>
	/// The instance is destroyed but the field keeps its reference; callers test the field for null
	/// before calling.
	/// </summary>
	void Destroy3DObject()
	{
		if (ThreeDGameObject != null)
		{
			UnityEngine.Object.Destroy(ThreeDGameObject.gameObject);
		}
	}
	
	//Write 3D To File
	
	void Write3DToFile(CloudTargetClass targetClass){
		// Follows the same read-merge-write pattern as WriteVideosToFile, but for 3D entries under
		// JSON_HEADER_3D.
		JSON jsonSingle3D = new JSON();
		
		
		if(CheckFileInPersistant(strSaved3DFileName)){
			try{
				jsonSingle3D[JSON_HEADER_3D] = (JSON) new Saved3DParser(targetClass.getARType(),targetClass.getTargetName(),targetClass.getBundleURL(),targetClass.getAssetName(),targetClass.getDllFileUrl(),targetClass.getDllFileName(),targetClass.getDllclassName(),targetClass.getTypeIndex(),targetClass.getImageUrl(),targetClass.getWebUrl(),targetClass.getAnimationName(),targetClass.getPosition(),targetClass.getScaleLocal(),targetClass.getRotation(),targetClass.getSavedScale());
				
				Debug.Log("Single 3D to save :- " + jsonSingle3D.serialized);
				
				mParser3D = (Saved3DParser) jsonSingle3D.ToJSON(JSON_HEADER_3D);
				Debug.Log("asdasd after:- " + mParser3D.getTargetName());
			}catch(Exception e){
				ErrorMsg.New("JSON parsing:- ",e.Message);
				Debug.Log("JSON parsing:- " + e.Message);
			}
			wwwGetSaved3DFile = new WWW("file://" + Application.persistentDataPath + "/" + strSaved3DFileName);
			isSaved3DDownloadActive = true;
			
		}else{
			jsonSingle3D[JSON_HEADER_3D] = new JSON[] { (JSON) new Saved3DParser(targetClass.getARType(),targetClass.getTargetName(),targetClass.getBundleURL(),targetClass.getAssetName(),targetClass.getDllFileUrl(),targetClass.getDllFileName(),targetClass.getDllclassName(),targetClass.getTypeIndex(),targetClass.getImageUrl(),targetClass.getWebUrl(),targetClass.getAnimationName(),targetClass.getPosition(),targetClass.getScaleLocal(),targetClass.getRotation(),targetClass.getSavedScale()) };
			Write3DDetailsToFile(jsonSingle3D);
		}
	}
	
	void Write3DDetailsToFile(JSON json){
		try{
			Debug.Log("Writing :- " + json.serialized);
			
			string destPath = Application.persistentDataPath + "/" + strSaved3DFileName;
			System.IO.File.WriteAllBytes(destPath, Encoding.UTF8.GetBytes(json.serialized));
		}catch(Exception e){
			Debug.Log("Erro Writing JSON to File:- " + e.Message);
		}
	}
	
	//3D Save Details
	
	void Get3DDetailsFromFile(){
		
		
		// Polled while isSaved3DDownloadActive; both outcomes clear the request and the flag.
		if(wwwGetSaved3DFile != null){
			if(wwwGetSaved3DFile.error == null && wwwGetSaved3DFile.isDone)
			{
				Debug.Log("URL:-" + wwwGetSaved3DFile.url + " ,Progress:- " + wwwGetSaved3DFile.progress);
				
				Add3DDetailsToFile(wwwGetSaved3DFile.text);
				wwwGetSaved3DFile = null;
				isSaved3DDownloadActive = false;
			}
			else if(wwwGetSaved3DFile.error != null){
				ErrorMsg.New("Error Loading 3D from device.", wwwGetSaved3DFile.error);
				
				wwwGetSaved3DFile = null;
				isSaved3DDownloadActive = false;
			}
		}
	}
	
	/// <summary>
	/// Entries are de-duplicated by target name rather than by URL, so a target already in the list
	/// keeps its stored details; otherwise the new entry is appended. Parse failure writes nothing.
	/// </summary>
	void Add3DDetailsToFile(string str3D){
		
is3DFoundDuplicate = false;
		ArrayList saved3DList = Parse3D(str3D);
		if(saved3DList == null){
			return;
		}
		
		foreach (object item in saved3DList) {
			Saved3DParser temp = (Saved3DParser)item;
			if(temp.getTargetName().Equals(mParser3D.getTargetName())){
	
				is3DFoundDuplicate = true;
				Debug.Log("Duplicate Entry :" + temp.getTargetName());
				break;
			}
			
			Debug.Log("GOt this :" + temp.getTargetName());
		}
		
		if(!is3DFoundDuplicate){
			Debug.Log("Adding new Entry.");
			saved3DList.Add(mParser3D);
		}
		
		Saved3DParser[] saved3DArray = new Saved3DParser[saved3DList.Count];
		saved3DList.CopyTo( saved3DArray );
			
		JSON json = Saved3DParser.toJSON(saved3DArray);
		
		Debug.Log("JSON dsfsdf :- " + json.serialized);
		Write3DDetailsToFile(json);
		
	}
	
	/// <summary>
	/// Returns the entries in file order, or null after showing the error when parsing fails.
	/// </summary>
	ArrayList Parse3D(string str){
		
		ArrayList list = new ArrayList();
		
		Saved3DParser[] saved3DArray = null;
		try{
			
			
			saved3DArray = Saved3DParser.Array(new JSON{serialized=str}.ToArray<JSON>(JSON_HEADER_3D));
			foreach (Saved3DParser item in saved3DArray) {
				list.Add(item); 
			}
			
		}catch(Exception e){
			ErrorMsg.New("JSON Parse3D parsing Method" , e.Message);
			return null;
		}
		
		return list;
	}
	
	/// <summary>
	/// Passes all link settings to SocialLinks. When a custom link is shown, its icon is fetched
	/// from its URL first and the social object is activated only after that; otherwise it is shown
	/// at once. The icon is not cached on disk.
	/// </summary>
	void preSocialSite(){
		CloudTargetClass targetClass = CloudTargetClass.getInstance();
		if(socialLinksGameObject != null){
			SocialLinks socialLink = socialLinksGameObject.GetComponent<SocialLinks>();
			if(socialLink != null){
				
				socialLink.SetSocialLinks(targetClass.GetShowFacebook(),targetClass.GetFacebookLink(),targetClass.GetShowTwitter(),
				                          targetClass.GetTwitterLink(),targetClass.GetShowGooglePlus(),targetClass.GetGooglePlusLink(),
				                          targetClass.GetShowYoutube(),targetClass.GetYoutubeLink(),targetClass.GetShowLinkedIn(),
				                          targetClass.GetLinkedInLLink(),targetClass.GetShowCustom(),targetClass.GetCustomLink(),
				                          targetClass.GetCustomIconLink());
				
				if(targetClass.GetShowCustom()){
					NGUITools.SetActive(panelDownloadProgress,true);
					isWaitActive = true;
					wwwCustomIconLoad = new WWW(targetClass.GetCustomIconLink());
					isCustIconDone = false;						
				}
				else{
					socialLinksGameObject.SetActiveRecursively(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the icon to the renderer material of the "Custom" child and then activates the
	/// social links. On error the wait state ends, but the social object stays inactive.
	/// </summary>
	void DownloadSocialCustomIcon(){
		if(wwwCustomIconLoad != null)
		{
			print("custom icon " + wwwCustomIconLoad.progress);
			if(wwwCustomIconLoad.error == null && wwwCustomIconLoad.isDone)
			{
				Texture2D customIconTexure = new Texture2D(512,512,TextureFormat.RGBA32,false);  
				wwwCustomIconLoad.LoadImageIntoTexture(customIconTexure);
				GameObject btnCustom = socialLinksGameObject.transform.Find("Custom").gameObject;
				btnCustom.renderer.material.mainTexture = customIconTexure;
				
				isWaitActive = false;
				NGUITools.SetActive(panelDownloadProgress,false);
				isCustIconDone = true;
				socialLinksGameObject.SetActiveRecursively(true);
				
			}
			else if(wwwCustomIconLoad.error != null){
				isWaitActive = false;
				NGUITools.SetActive(panelDownloadProgress,false);
				isCustIconDone = true;
				ErrorMsg.New("custom Load Error", wwwCustomIconLoad.error);
				
			}
		}
	}
	
	/// <summary>
	/// Hands the raw target JSON to AllinOneLoad, which builds the content, and then activates the
	/// container.
	/// </summary>
	void preAllInOne(){
		if(allInOneGameObject != null){
			AllinOneLoad allInOneLoad = allInOneGameObject.GetComponent<AllinOneLoad>();
			if(allInOneLoad != null){
				allInOneLoad.ProcessTarget(targetJson);
				allInOneGameObject.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Destroys only the children built for the previous target; the container itself is kept for
	/// reuse by preAllInOne.
	/// </summary>
	void DestroyAllInOne(){
		if(allInOneGameObject != null){
			foreach (Transform child in allInOneGameObject.transform) {
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
	}
}
