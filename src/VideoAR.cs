/*
 * Shows a tappable image in the scene that starts a video. initVideoAR stores the settings and
 * starts loading the image, from a cached copy when one for the current version exists and
 * otherwise from its URL. Update polls that load each frame, puts the finished image on this
 * object's material, optionally caches the bytes, and also detects a single short tap. A confirmed
 * tap that hits this object's collider stops AR audio and hands VideoUrl to the scene's
 * VideoPlayerGlobal.
 */
using System;
using System.IO;
using UnityEngine;

public class VideoAR : MonoBehaviour 
{
    public string Name;
    public bool SaveImgToDevice = false;
    public int Version = 0;
    public string VideoUrl;
    public string VideoImage;
    public GameObject SpinnerObject;

    public Vector3 textureScale = new Vector3(1f, 1f, 1f);
    public Vector3 texturePosition = new Vector3(1f, 1f, 1f);
    public Quaternion textureRotation = new Quaternion(0f, 0f, 0f, 0f);

    private Vector2 mTouchStartPos;
    private bool mTouchMoved = false;
    private float mTimeElapsed = 0.0f;

    private bool mTapped = false;
    private float mTimeElapsedSinceTap = 0.0f;

    private WWW wwwFetchTexture;
    private bool isDownloadActive = false;

    private VideoPlayerGlobal videoPlayerGlobal;

    private bool isPresentInDevice = false;

    #region MONOBEHAVIOUR_METHODS

    void Start()
    {
        // Looked up once; if no VideoPlayerGlobal exists the field stays null and taps do nothing.
        videoPlayerGlobal = (VideoPlayerGlobal)FindObjectOfType(typeof(VideoPlayerGlobal));
    }

    void Update()
    {

        if (isDownloadActive)
        {
            DownloadTextureImage();
        }

        // Tap detection uses the first touch: a touch counts only if it ends within one second of
        // beginning and never moved more than 40 pixels from its start.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                mTouchStartPos = touch.position;
                mTouchMoved = false;
                mTimeElapsed = 0;
            }
            else
            {
                mTimeElapsed += Time.deltaTime;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                if (Vector2.Distance(mTouchStartPos, touch.position) > 40)
                {
                    mTouchMoved = true;
                }
            }
            else if (touch.phase == TouchPhase.Ended && !mTouchMoved && mTimeElapsed < 1)
            {
                // A second qualifying tap before the half-second wait expires clears mTapped, so a
                // quick double tap plays nothing.
                if (mTapped)
                {
                    mTapped = false;
                }
                else
                {
                    mTapped = true;
                    mTimeElapsedSinceTap = 0;
                }
            }
        }

        if (mTapped)
        {
            // Example: a tap ends at t=2.0 s, and mTimeElapsedSinceTap grows by frame time until
            // it reaches 0.5, so the video request fires on the first frame at or after about 2.5
            // s.
            if (mTimeElapsedSinceTap >= 0.5f)
            {
                playVideoFile();
                mTapped = false;
            }
            else
                mTimeElapsedSinceTap += Time.deltaTime;
        }
    }

    #endregion

    #region PUBLIC_METHODS

    public void initVideoAR(string name, bool saveImgToDevice, int version, string videoUrl, string textureUrl, Vector3 scal, Vector3 pos, Quaternion rot)
    {
        Name = name;
        Version = version;
        SaveImgToDevice = saveImgToDevice;
        VideoUrl = videoUrl;
        VideoImage = textureUrl;
        textureScale = scal;
        texturePosition = pos;
        textureRotation = rot;
        initTexture();
    }

    private void initTexture()
    {
        // The cache key is Name without spaces, then Version, then the last four characters of
        // VideoImage: Name "Red Car", Version 3 and a .png URL give RedCar3.png.
        if (!CheckFileInPersistant())
        {
            wwwFetchTexture = new WWW(VideoImage);
            isPresentInDevice = false;
        }
        else
        {
            wwwFetchTexture = new WWW("file://" + Application.persistentDataPath + "/" + Name.Replace(" ", string.Empty) + Version.ToString() + VideoImage.Substring(VideoImage.Length - 4));
            isPresentInDevice = true;
        }
        isDownloadActive = true;
    }

    public void setTextureProperties()
    {
        transform.localScale = textureScale;
        transform.localPosition = texturePosition;
        transform.localRotation = textureRotation;
    }


    #endregion

    #region PRIVATE_METHODS

    private void playVideoFile()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Acts only when the ray's first hit is this object's own collider, so taps on other
        // objects are ignored.
        if (Physics.Raycast(ray, out hit) && hit.collider == transform.collider)
        {
            if (videoPlayerGlobal != null)
            {
                CommonMethods.StopAudioAR();
                videoPlayerGlobal.SetPath(VideoUrl, true, false);
            }
        }
    }

    private bool CheckFileInPersistant()
    {
        int preVersion = Version;
        preVersion -= 1;
        try
        {
            // If the previous version's file exists (RedCar2.png for Version 3), it is deleted and
            // false is returned, which forces a fresh download even if the current version's file
            // is also present.
            if (File.Exists(slide.GetCachePath(Name.Replace(" ", string.Empty) + preVersion.ToString() + VideoImage.Substring(VideoImage.Length - 4))))
            {
                File.Delete(slide.GetCachePath(Name.Replace(" ", string.Empty) + preVersion.ToString() + VideoImage.Substring(VideoImage.Length - 4)));
                return false;
            }
            else if (File.Exists(slide.GetCachePath(Name.Replace(" ", string.Empty) + Version.ToString() + VideoImage.Substring(VideoImage.Length - 4))))
            {
                return true;
            }
            else
                return false;
        }
        catch (Exception ex)
        {
            // Any exception, including a VideoImage shorter than four characters, is logged and
            // treated as not cached.
            Debug.Log("Video AR Error File check: " + ex);
            return false;
        }

    }

    private void DownloadTextureImage()
    {
        if (wwwFetchTexture != null)
        {
            // While the request is still running with no error, nothing happens and polling
            // continues next frame.
            if (wwwFetchTexture.error == null && wwwFetchTexture.isDone)
            {
                Texture2D fetchTexture = new Texture2D(96, 96, TextureFormat.RGBA32, false);
                wwwFetchTexture.LoadImageIntoTexture(fetchTexture);
                transform.renderer.material.mainTexture = fetchTexture;
                // Only a fresh network download is written back, and only when SaveImgToDevice is
                // set; a failed write is logged and the texture is still shown.
                if (!isPresentInDevice && SaveImgToDevice)
                {
                    try
                    {
                        string path = slide.GetCachePath(Name.Replace(" ", string.Empty) + Version.ToString() + VideoImage.Substring(VideoImage.Length - 4));
                        File.WriteAllBytes(path, wwwFetchTexture.bytes);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("Erro Writing File:- " + ex.Message);
                    }
                }
                wwwFetchTexture = null;
                isDownloadActive = false;
            }
            else if (wwwFetchTexture.error != null)
            {
                // On error the request is dropped and polling stops, leaving the material's
                // texture unchanged.
                wwwFetchTexture = null;
                isDownloadActive = false;
            }
        }
    }

    #endregion
}
