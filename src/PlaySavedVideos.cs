/*
 * One row of the saved-videos grid: it shows a thumbnail for one entry, holds a video player for
 * it and takes part in delete selection. InitSavedVideos stores the entry's values, starts the
 * thumbnail request and rebuilds the player. The list builder calls it on the prefab, and Start
 * calls it again on each clone with the stored fields. Update polls the thumbnail request and
 * shows the checkbox and its background only while the global delete-mode flag is on. Toggling the
 * checkbox adds or removes uniqueID in the shared delete list that ToggleVideoDeleteMode reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class PlaySavedVideos : MonoBehaviour
{

    /// <summary>
    /// True when the video file is stored on the device; it changes how InitSavedVideos builds
    /// m_path and is passed to the player.
    /// </summary>
    public bool isVideoDownloaded;
    /// <summary>
    /// Id assigned by the list builder in file order; the shared delete list holds these ids.
    /// </summary>
    public int uniqueID;
    public string name;

    public String m_path = "http://192.168.1.108/unityData/DemoGallery/AR/ClientCatalogue/DemoClient/VideoFiles/sample_clip.m4v";
    public String textureUrl = "http://192.168.1.108/unityData/DemoGallery/AR/ClientCatalogue/DemoClient/Logo/Logo.png";
    /// <summary>
    /// Base name for the local thumbnail (targetName + ".png") and, for on-device videos, for the
    /// local video file name.
    /// </summary>
    public string targetName = string.Empty;
    public GameObject videoPlayObject, CheckBox, Background;
    public UILabel nameLabel;

    /// <summary>
    /// Thumbnail request; together with isDownloadActive it also keeps setVideoImageUrl from
    /// opening a second request while one is pending.
    /// </summary>
    WWW wwwFetchTexture;
    bool isDownloadActive;
    private VideoPlayerHelper mVideoPlayer;
    private Texture2D mVideoTexture;
    [SerializeField, HideInInspector]
    private Texture mKeyframeTexture = null;
    /// <summary>
    /// Set in InitSavedVideoPlayer and exposed through CurrentState.
    /// </summary>
    private VideoPlayerHelper.MediaState mCurrentState;
    private VideoPlayerHelper.MediaType mMediaType =
        VideoPlayerHelper.MediaType.ON_TEXTURE_FULLSCREEN;
    private bool isPlayableOnTexture;
    bool mIsInited;

    /*
     * Getters/Setters 
     */
    public VideoPlayerHelper VideoPlayer
    {
        get { return mVideoPlayer; }
    }

    public VideoPlayerHelper.MediaState CurrentState
    {
        get { return mCurrentState; }
    }

    public VideoPlayerHelper.MediaType MediaType
    {
        get { return mMediaType; }
        set { mMediaType = value; }
    }

    public Texture KeyframeTexture
    {
        get { return mKeyframeTexture; }
        set { mKeyframeTexture = value; }
    }
    // Use this for initialization
    void Start()
	{
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        // Feeds the serialized fields back in. For an on-device entry m_path already ends in its
        // extension, so rebuilding it gives the same path: name "clip" plus the last four
        // characters of "clip.m4v" is "clip.m4v" again.
        InitSavedVideos(m_path, textureUrl, isVideoDownloaded, targetName, uniqueID, name);
    }
	
	// Update is called once per frame
	void Update()
	{
        if (isDownloadActive)
        {
            DownloadTextureImage();
        }
        // Checkbox and background visibility follow the global delete-mode flag on every frame.
        NGUITools.SetActive(CheckBox, GlobalVariables.getInstance().getIsVideoCheckEnable());
        NGUITools.SetActive(Background, GlobalVariables.getInstance().getIsVideoCheckEnable());
    }

    void OnDestroy()
    {
        // Releases the native player; InitSavedVideos also calls this before it builds a new
        // player.
        if (mVideoPlayer != null)
            mVideoPlayer.Deinit();
    }

    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void OnClick()
    {
        // In delete mode a tap does not play the video; selection goes through the checkbox
        // instead.
        if (GlobalVariables.getInstance().getIsVideoCheckEnable())
        {
            Debug.Log("Edit mode ON");
        }
        else
        {
            // VideoPlayer is null until InitSavedVideoPlayer has run, and with m_path set to null
            // it is never created.
            VideoPlayer.Play(true, 0.0f);
        }
    }

    void InitVideoTexture()
    {
        // A 0×0 RGB565 texture with bilinear filtering and clamped wrapping.
        mVideoTexture = new Texture2D(0, 0, TextureFormat.RGB565, false);
        mVideoTexture.filterMode = FilterMode.Bilinear;
        mVideoTexture.wrapMode = TextureWrapMode.Clamp;

    }

    /// <summary>
    /// Runs each frame while a request is open and does nothing until the request is done or has
    /// failed.
    /// </summary>
    void DownloadTextureImage()
    {
        if (wwwFetchTexture != null)
        {
            if (wwwFetchTexture.error == null && wwwFetchTexture.isDone)
            {
                Debug.Log("URL:-" + wwwFetchTexture.url + " ,Progress:- " + wwwFetchTexture.progress);
                // The 96×96 size is only a starting value; loading the image resizes the texture
                // to the image's own size.
                Texture2D texture = new Texture2D(96, 96, TextureFormat.RGBA32, false);
                wwwFetchTexture.LoadImageIntoTexture(texture);
                setVideoImage(texture);
                wwwFetchTexture.Dispose();
                wwwFetchTexture = null;
                isDownloadActive = false;
            }
            else if (wwwFetchTexture.error != null)
            {
                // On failure the row keeps its current texture, and the request is released so a
                // new one can start.
                wwwFetchTexture.Dispose();
                wwwFetchTexture = null;
                isDownloadActive = false;
            }
        }
    }

    void setVideoImage(Texture2D texture)
    {
        UITexture tex = videoPlayObject.GetComponent<UITexture>();
        tex.mainTexture = texture;
    }

    void setVideoImageUrl(string textureUrl)
    {
        // Skips empty URLs and any call made while a thumbnail request is still open.
        if (!textureUrl.Equals(string.Empty) && !isDownloadActive)
        {
            // A locally saved thumbnail wins over the remote URL; for example, targetName "poster"
            // reads persistentDataPath/poster.png.
            if (CheckFileInPersistant() == false)
            {
                wwwFetchTexture = new WWW(textureUrl);
                isDownloadActive = true;
            }
            else
            {
                wwwFetchTexture = new WWW("file://" + Application.persistentDataPath + "/" + targetName + ".png");
                isDownloadActive = true;
            }
        }
    }

    bool CheckFileInPersistant()
    {
        string tempFileName = Application.persistentDataPath + "/" + targetName + ".png";
        if (File.Exists(tempFileName))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Builds a new player for m_path and the on-device flag, then calls Init and Load. A failure
    /// in either is only logged, and the player is kept. mCurrentState ends as REACHED_END, or as
    /// ERROR when m_path is empty.
    /// </summary>
    void InitSavedVideoPlayer()
    {
        if (m_path != null)
        {
            mVideoPlayer = new VideoPlayerHelper();
            mCurrentState = VideoPlayerHelper.MediaState.REACHED_END;

            VideoPlayerHelper videoPlayer = new VideoPlayerHelper();
            VideoPlayerHelper.MediaState currentState = VideoPlayerHelper.MediaState.REACHED_END;

            // Inside the outer null check, this is true only for an empty m_path.
            if (m_path == null || m_path.Length == 0)
            {
                Debug.Log("Please set a video url in the Inspector");
                currentState = VideoPlayerHelper.MediaState.ERROR;
                mCurrentState = currentState;
            }
            else
            {
                mCurrentState = currentState;
            }

            videoPlayer.SetFilename(m_path, isVideoDownloaded);
            mVideoPlayer = videoPlayer;
            if (mVideoPlayer.Init() == false)
            {
                Debug.Log("Could not initialize video player");
            }

            InitVideoTexture();

            if (mVideoPlayer.Load(m_path, mMediaType, false, 0.0f, isVideoDownloaded) == false)
            {
                Debug.Log("Could not load video '" + m_path + "' for media type " + mMediaType );
            }
        }
    }

    //to init video player values with Saved Videos
    public void InitSavedVideos(string videoUrl, string imageUrl, bool isVideoOnDevice, string videoName, int id, string clientname)
    {
        // For an on-device video, the path is the target name plus the last four characters of the
        // URL, taken as the extension: URL ".../clip.mp4" with name "promo" gives "promo.mp4". A
        // URL shorter than four characters makes Substring throw.
        if (isVideoOnDevice) {
            m_path = videoName + videoUrl.Substring(videoUrl.Length - 4);
        } else {
            m_path = videoUrl;
        }
        textureUrl = imageUrl;
        isVideoDownloaded = isVideoOnDevice;
        targetName = videoName;
        uniqueID = id;
        name = clientname;
        Debug.Log("Unique ID:- " + uniqueID + ", VideoUrl:- " + m_path + " ,ImageUrl:- " + textureUrl + " ,isVideoDownloaded:- " + isVideoDownloaded + " ,TargetName:-" + targetName + ", name:-" + name);
        nameLabel.text = string.Empty;
        setVideoImageUrl(imageUrl);
        // Releases the player from any earlier call, because this method runs more than once per
        // row.
        OnDestroy();
        InitSavedVideoPlayer();

    }

    //click on toggle button on each prefab
    public void ClickedToggleButton()
    {
        UIToggle tog = CheckBox.GetComponent<UIToggle>();
        Debug.Log("CheckBox Checked " + tog.value);


        // The checkbox state after the click decides whether the id is added or removed.
        if (tog.value)
        {
            AddVideoToDeleteList();
        }
        else
        {
            RemoveVideoFromDeleteList();
        }
    }

    void AddVideoToDeleteList()
    {
        // Keeps each id at most once in the shared list.
        if (GlobalVariables.getInstance().GetSavedVideos().Exists(x => x == uniqueID) != true)
        {
            GlobalVariables.getInstance().GetSavedVideos().Add(uniqueID);
        }

        Debug.Log("ADD List Size= " + GlobalVariables.getInstance().GetSavedVideos().Count + ", Instance ID= " + uniqueID);


    }

    void RemoveVideoFromDeleteList()
    {
        if (GlobalVariables.getInstance().GetSavedVideos().Exists(x => x == uniqueID))
        {
            GlobalVariables.getInstance().GetSavedVideos().Remove(uniqueID);
        }

        Debug.Log("DEL List Size= " + GlobalVariables.getInstance().GetSavedVideos().Count + ", Instance ID= " + uniqueID);

    }

    //Getters 
    public string GetVideoUrl()
    {
        return m_path;
    }
    public string GetTextureUrl()
    {
        return textureUrl;
    }
    public bool GetIsVideoDownloaded()
    {
        return isVideoDownloaded;
    }
    public string GetTargetName()
    {
        return targetName;
    }
    public string GetClientName()
    {
        return name;
    }
}
