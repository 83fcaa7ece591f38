/*
 * Shows a tappable image that opens a web page. initWebLinks stores the link and image settings
 * and starts loading the image, from a cached copy for the current version or from ImageUrl.
 * Update polls that load each frame, applies the finished image to this object's material and
 * optionally caches its bytes. It also cycles through gifTextures as a frame animation while
 * showWaitAnim is set, and detects a single short tap. A tap that lands on this object's collider
 * stops AR audio and opens WebUrl.
 */
using System;
using System.IO;
using UnityEngine;

public class WebLinks : MonoBehaviour
{
    public int Version = 0;
    public string Name;
    public string ImageUrl;
    public string WebUrl;
    public Texture[] gifTextures;

    private Vector2 mTouchStartPos;
    private bool mTouchMoved = false;
    private float mTimeElapsed = 0.0f;

    private bool mTapped = false;
    private float mTimeElapsedSinceTap = 0.0f;

    private bool showWaitAnim = false;
    private WWW wwwFetchTexture;
    private bool isDownloadActive = false;
    private bool isPresentInDevice = false;
    private bool SaveToDevice = false;

    public Vector3 textureScale = new Vector3(1f, 1f, 1f);
    public Vector3 texturePosition = new Vector3(1f, 1f, 1f);
    public Quaternion textureRotation = new Quaternion(0f, 0f, 0f, 0f);

    #region MONOBEHAVIOUR_METHODS

    /// <summary>
    /// Frames shown per second by the gifTextures loop in Update.
    /// </summary>
    public int framesPerSecond = 10;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (showWaitAnim)
        {
            // This is a simple hack to make the texture loop every frame
            int index = (int)(Time.time*framesPerSecond)%gifTextures.Length;
            renderer.material.mainTexture = gifTextures[index];
        }

        if (isDownloadActive)
        {
            DownloadTextureImage();
        }

        // A touch counts as a tap only if it ends less than one second after it began and never
        // moved more than 40 pixels away.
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
                // A second tap before the half-second delay cancels the first, so a double tap
                // opens nothing.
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
            if (mTimeElapsedSinceTap >= 0.5f)
            {
                buttonclicked();
                mTapped = false;
            }
            else
                mTimeElapsedSinceTap += Time.deltaTime;
        }
    }

    #endregion

    #region PUBLIC_METHODS

    public void initWebLinks(bool saveToDevice,string name, int version, string webLink, string textureUrl, Vector3 scal, Vector3 pos, Quaternion rot)
    {
        Name = name;
        Version = version;
        WebUrl = webLink;
        ImageUrl = textureUrl;
        textureScale = scal;
        texturePosition = pos;
        textureRotation = rot;
        SaveToDevice = saveToDevice;
        initTexture();
    }

    private void buttonclicked()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only a ray whose first hit is this object's collider opens the link, so taps elsewhere
        // on screen are ignored.
        if (Physics.Raycast(ray, out hit) && hit.collider == transform.collider)
        {
            CommonMethods.StopAudioAR();
            Application.OpenURL(WebUrl);
        }
    }

    private void initTexture()
    {
        // The key is Name without spaces, then Version, then the last four characters of ImageUrl:
        // "Shop Page", 2 and a .jpg URL give ShopPage2.jpg.
        if (!CheckFileInPersistant())
        {
            wwwFetchTexture = new WWW(ImageUrl);
            isPresentInDevice = false;
        }
        else
        {
            wwwFetchTexture = new WWW("file://" + Application.persistentDataPath + "/" + Name.Replace(" ", string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4));
            isPresentInDevice = true;
        }

        // Stays true until DownloadTextureImage finishes or sees an error, so Update keeps
        // polling.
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

    private void DownloadTextureImage()
    {
        if (wwwFetchTexture != null)
        {
			// A request that is still running without error is left alone and checked again next
			// frame.
			if (wwwFetchTexture.error == null && wwwFetchTexture.isDone)
            {
                Texture2D fetchTexture = new Texture2D(96, 96, TextureFormat.RGBA32, false);
                wwwFetchTexture.LoadImageIntoTexture(fetchTexture);
                transform.renderer.material.mainTexture = fetchTexture;
                // Only images fetched from the network are written, and only when SaveToDevice is
                // set; write errors are logged and do not affect the texture already applied.
                if (!isPresentInDevice && SaveToDevice)
                {
                    try
                    {
                        string path = slide.GetCachePath(Name.Replace(" ", string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4));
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
			else if(wwwFetchTexture.error != null)
			{
                // On error the request is dropped and polling stops; the material keeps whatever
                // texture it had.
                wwwFetchTexture = null;
                isDownloadActive = false;
			}
        }
    }

	private bool CheckFileInPersistant()
    {
        int preVersion = Version;
        preVersion -= 1;
        try
        {
            // When the previous version's file exists (ShopPage1.jpg for Version 2), it is deleted
            // and false is returned, so the image is fetched again; for Version 0 the previous key
            // uses -1.
            if (File.Exists(slide.GetCachePath(Name.Replace(" ", string.Empty) + preVersion.ToString() + ImageUrl.Substring(ImageUrl.Length - 4))))
            {
                File.Delete(slide.GetCachePath(Name.Replace(" ", string.Empty) + preVersion.ToString() + ImageUrl.Substring(ImageUrl.Length - 4)));
                return false;
            }
            else if (File.Exists(slide.GetCachePath(Name.Replace(" ", string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4))))
            {
                return true;
            }
            else
                return false;
        }
        catch (Exception ex)
        {
            // Any exception, such as an ImageUrl shorter than four characters, counts as not
            // cached.
            Debug.Log("Error File check: " + ex);
            return false;
        }

    }

    #endregion
}
