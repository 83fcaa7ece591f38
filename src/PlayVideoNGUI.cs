/*
 * Plays one video whose path is set in the Inspector when the object is tapped. Start builds a
 * VideoPlayerHelper for m_path, marks the file as on the device, and loads it with the
 * fullscreen-on-texture media type, logging when Init or Load fails. OnClick calls Play on that
 * player, and OnDestroy releases it.
 */
using UnityEngine;
using System;

public class PlayVideoNGUI : MonoBehaviour
{

    public String m_path;
    private VideoPlayerHelper mVideoPlayer;
    private Texture2D mVideoTexture;
    [SerializeField, HideInInspector]
    private Texture mKeyframeTexture = null;
    private VideoPlayerHelper.MediaState mCurrentState;
    /// <summary>
    /// Media type passed to Load in Start; changing it through MediaType only has an effect before
    /// Start runs.
    /// </summary>
    private VideoPlayerHelper.MediaType mMediaType =
        VideoPlayerHelper.MediaType.ON_TEXTURE_FULLSCREEN;
    private bool isPlayableOnTexture;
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
        
        // Setup only runs when m_path is set in the Inspector; OnDestroy and OnClick skip a
        // player that was never made.
        if (m_path != null)
        {
            mVideoPlayer = new VideoPlayerHelper();
            mCurrentState = VideoPlayerHelper.MediaState.REACHED_END;
            
            VideoPlayerHelper videoPlayer = new VideoPlayerHelper();
            VideoPlayerHelper.MediaState currentState = VideoPlayerHelper.MediaState.REACHED_END;
            
            // With m_path already known to be non-null, only an empty string sets ERROR here.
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

            // The second argument, true, always treats m_path as a file on the device, where
            // PlaySavedVideos passes its per-entry flag.
            videoPlayer.SetFilename(m_path, true);
            mVideoPlayer = videoPlayer;
            if (mVideoPlayer.Init() == false)
            {
                Debug.Log("Could not initialize video player");
            }

            InitVideoTexture();

            if (mVideoPlayer.Load(m_path, mMediaType, false, 0.0f,true) == false)
            {
                Debug.Log("Could not load video '" + m_path + "' for media type " + mMediaType);
            }
        }

    }

    void OnDestroy()
    {
        // Only a player built in Start exists to release.
        if (mVideoPlayer != null)
            mVideoPlayer.Deinit();
    }

    void InitVideoTexture()
    {
        mVideoTexture = new Texture2D(0, 0, TextureFormat.RGB565, false);
        mVideoTexture.filterMode = FilterMode.Bilinear;
        mVideoTexture.wrapMode = TextureWrapMode.Clamp;
        
    }
 
   
    void OnClick()
    {
        // The player is null when m_path was never set, and then the tap is ignored.
        if (VideoPlayer != null)
            VideoPlayer.Play(true, 0.0f);
    }
    // Update is called once per frame
    void Update()
    {
      
    }
}
