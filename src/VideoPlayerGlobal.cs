/*
 * Drives one Vuforia video player helper through load, prepare and playback for whichever path
 * SetPath last received. SetPath shows a wait spinner and calls InitVariables, which replaces the
 * helper and resets the flags. Update then advances a per-frame state machine: initialize and
 * load, wait until the status reports ready, start playback, then poll for state changes. Each
 * state change passes through HandleStateChange, which turns QCARBehaviour off while the video
 * plays fullscreen and back on when it leaves that state. Pausing the app unloads the player, so
 * Update reloads it on return.
 */
using UnityEngine;
using Vuforia;


public class VideoPlayerGlobal : MonoBehaviour
{
    #region MEMBER_VARIABLES
    public GameObject waitSpinnerHolder;
    public GameObject spinnerPrefab;

    private GameObject currentWaitSpinner;

    #endregion MEMBER_VARIABLES

    #region MEMBER_VARIABLES

    private VideoPlayerHelper mVideoPlayer = null;
    private Texture2D mVideoTexture = null;

    [SerializeField, HideInInspector]
    private Texture mKeyframeTexture;

    // Video path
    private string m_path;
    // Auto-play video on load?
    private bool m_autoPlay;
    private bool enablePelviviaScript;
    private float mSeekPosition = 0.0f;

    // flags
    private bool mIsInited = false;
    /// <summary>
    /// Update does nothing until SetPath calls InitVariables, which sets setActive and clears
    /// both flags; mIsInited starts false so a pause before then releases nothing.
    /// </summary>
    private bool mIsPrepared = true;

    private bool setActive = false;
    private bool isPlayableOnTexture;
    private bool mIconPlaneActive = false;
    /// <summary>
    /// Set by InitVariables and cleared once playback starts or CancelVideoPlay runs; Update starts
    /// playback only while it is still true.
    /// </summary>
    private bool videoPlayed = false;

    private VideoPlayerHelper.MediaType mMediaType =
                                VideoPlayerHelper.MediaType.ON_TEXTURE_FULLSCREEN;

    private VideoPlayerHelper.MediaState mCurrentState = VideoPlayerHelper.MediaState.NOT_READY;

    #endregion MEMBER_VARIABLES
    #region PROPERTIES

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

    public bool AutoPlay
    {
        get { return m_autoPlay; }
    }

    #endregion PROPERTIES

    #region MONOBEHAVIOUR_METHODS
    void Start()
    {
        mVideoPlayer = new VideoPlayerHelper();
        // Forces a negative x scale, and Mathf.Abs makes this repeatable, so an x of 2 or -2 both
        // become -2.
        transform.localScale = new Vector3(-1f * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
    }

    void InitVariables()
    {
        // A helper that initializes is deinitialized before being dropped; in both branches a
        // fresh helper replaces the old one.
        if (mVideoPlayer.Init())
        {
            mVideoPlayer.Deinit();
            mVideoPlayer = new VideoPlayerHelper();
        }
        else
        {
            mVideoPlayer = new VideoPlayerHelper();
        }
        mVideoPlayer.SetFilename(m_path, enablePelviviaScript);
        // Clearing both flags sends the next Update back to the init-and-load step, and setting
        // videoPlayed to true means the new path starts playing when ready whatever mAutoPlay was.
        mIsInited = false;
        mIsPrepared = false;
        setActive = true;
        videoPlayed = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (setActive)
        {
            if (!mIsInited)
            {
                // Init the video player plugin
                if (!mVideoPlayer.Init())
                {
                    Debug.Log("Could not initialize video player");
                    HandleStateChange(VideoPlayerHelper.MediaState.ERROR);
                    // Disabling the component stops all later Update calls until SetPath enables it
                    // again.
                    enabled = false;
                    // The spinner is hidden here because no later Update runs to hide it while the
                    // component is disabled.
                    ShowHideSpinner(false);
                    return;
                }

                // Load the video:
                if (!mVideoPlayer.Load(m_path, mMediaType, false, 0, enablePelviviaScript))
                {
                    Debug.Log("Could not load video '" + m_path + "' for media type " + mMediaType);
                    HandleStateChange(VideoPlayerHelper.MediaState.ERROR);
                    enabled = false;
                    ShowHideSpinner(false);
                    return;
                }

                mIsInited = true;
            }
            else if (!mIsPrepared)
            {
                // Polled each frame until the status is ERROR or any state ordered before
                // NOT_READY in the MediaState enum, which counts as ready.
                VideoPlayerHelper.MediaState state = mVideoPlayer.GetStatus();
                if (state == VideoPlayerHelper.MediaState.ERROR)
                {
                    Debug.Log("Could not load video '" + m_path + "' for media type " + mMediaType);
                    HandleStateChange(VideoPlayerHelper.MediaState.ERROR);
                    ShowHideSpinner(false);
                    enabled = false;

                }
                else if (state < VideoPlayerHelper.MediaState.NOT_READY)
                {
                    state = mVideoPlayer.GetStatus();
                    // HandleStateChange runs before mCurrentState is updated because it compares
                    // against the previous state.
                    HandleStateChange(state);
                    mCurrentState = state;
                    mIsPrepared = true;
                    if (videoPlayed)
                    {
                        videoPlayed = false;
                        ShowHideSpinner(false);
                        VideoPlayer.Play(true, 0.0f);
                    }
                }
            }

            // Updating state of the video player if video is playable on texture
            else if (isPlayableOnTexture)
            {
                VideoPlayerHelper.MediaState newState =
                      mVideoPlayer.UpdateVideoData();
                // Has there been a state change?
                if (newState != mCurrentState)
                {
                    HandleStateChange(newState);
                    mCurrentState = newState;

                }
            }
            // Updating state of the video player if video is fullscreen
            else
            {
                VideoPlayerHelper.MediaState newState =
                      mVideoPlayer.GetStatus();
                // Has there been a state change?
                if (newState != mCurrentState)
                {
  
                    HandleStateChange(newState);
                    mCurrentState = newState;
                }
            }
        }
    }

    // This method will be called by Unity when the app is paused or resumed
    void OnApplicationPause(bool pause)
    {
        if (!mIsInited)
        {
            return;
        }

        if (pause)
        {
            mVideoPlayer.OnPause();
            // Backup the video playback position and unload
            mSeekPosition = mVideoPlayer.GetCurrentPosition();
            // Clearing mIsInited and mIsPrepared while setActive stays true makes Update
            // reinitialize and reload the same path on the first frame after resume. videoPlayed
            // is already false once playback began, so the reloaded video does not start by
            // itself.
            mVideoPlayer.Deinit();
            mIsInited = false;
            mIsPrepared = false;
            // Reporting NOT_READY while mCurrentState may still be PLAYING_FULLSCREEN makes
            // HandleStateChange re-enable QCARBehaviour before the app pauses.
            HandleStateChange(VideoPlayerHelper.MediaState.NOT_READY);
            mCurrentState = VideoPlayerHelper.MediaState.NOT_READY;
        }
    }

    void OnDestroy()
    {
        if (mVideoPlayer != null)
        {
            mVideoPlayer.Deinit();
        }
    }

    #endregion MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS
    // tell this script the path
    public void SetPath(string mPath, bool mAutoPlay, bool mEnablePelviviaScript)
    {
        ShowHideSpinner(true);
        m_path = mPath;
        m_autoPlay = mAutoPlay;
        enablePelviviaScript = mEnablePelviviaScript;
        // A failed init or load disables the component; a new path enables it again.
        enabled = true;
        InitVariables();
    }

    public void ShowHideSpinner(bool isSetAcivate)
    {
        // Does nothing unless both the prefab and its holder are assigned; showing destroys the
        // tracked spinner first, so this method keeps at most one.
        if (spinnerPrefab != null && waitSpinnerHolder != null)
        {
            if (isSetAcivate)
            {
                if (currentWaitSpinner != null)
                {
                    DestroyImmediate(currentWaitSpinner.gameObject);
                }
                currentWaitSpinner = NGUITools.AddChild(waitSpinnerHolder, spinnerPrefab);
            }
            else
            {
                if (currentWaitSpinner != null)
                {
                    DestroyImmediate(currentWaitSpinner.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Clearing videoPlayed stops Update from starting playback when preparation finishes; a video
    /// already playing is not stopped.
    /// </summary>
    public void CancelVideoPlay()
    {
        videoPlayed = false;
        ShowHideSpinner(false);
    }
    #endregion PUBLIC_METHODS

    #region PRIVATE_METHODS

    // the new state is what we have now ,while mCurrentState is the previous state.
    private void HandleStateChange(VideoPlayerHelper.MediaState newState)
    {
        // PLAYING_FULLSCREEN disables the scene's QCARBehaviour. Any other new state re-enables it
        // only if the previous state in mCurrentState was PLAYING_FULLSCREEN, so transitions
        // between other states leave it alone.
        if (newState == VideoPlayerHelper.MediaState.PLAYING_FULLSCREEN)
        {
            QCARBehaviour QCARObj = (QCARBehaviour)FindObjectOfType(typeof(QCARBehaviour));
            QCARObj.enabled = false;
        }
        else if (mCurrentState == VideoPlayerHelper.MediaState.PLAYING_FULLSCREEN)
        {
            QCARBehaviour QCARObj = (QCARBehaviour)FindObjectOfType(typeof(QCARBehaviour));
            QCARObj.enabled = true;
        }
    }


    #endregion PRIVATE_METHODS
}
