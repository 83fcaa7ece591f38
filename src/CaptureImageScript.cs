using Vuforia;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class CaptureImageScript : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;
    public GameObject PanelGUI;
    public GameObject PanelSuccess;
	private Vector2 mTouchStartPos;
	private bool mTouchMoved = false;
	private float mTimeElapsed = 0;
	private bool mTapped = false;
	private float mTimeElapsedSinceTap = 0;

    private bool captureImage = false;
    public GameObject mainImagePlane;
    public GameObject planeImage1;
    public GameObject planeImage2;
    public GameObject planeImage3;
    public Texture2D photoImage1;
    public Texture2D photoImage2;
    public Texture2D photoImage3;
    private bool mShowImageSelector = true;
    private float shotDelay = 0.5f;

    private string imageName;

    private int currentImageToPlane = 1;

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        Screen.orientation = ScreenOrientation.Portrait;
    }

    public void CapturePhoto()
    {
       
        StartCoroutine("HideIcons");
    }

    IEnumerator HideSuccessMsg()
    {
        NGUITools.SetActive(PanelSuccess, true);
        yield return new WaitForSeconds(2f);
        NGUITools.SetActive(PanelSuccess, false);
        NGUITools.SetActive(PanelGUI, true);
    }

    IEnumerator HideIcons()
    {
        NGUITools.SetActive(PanelGUI, false);
        captureImage = false;
        NGUITools.SetActive(PanelSuccess, false);
        mShowImageSelector = false;
        showHideImageSelector(mShowImageSelector );
        imageName = "temp";
        yield return new WaitForSeconds(2f);
        StartCoroutine("CaptureMyImage");
    }

    IEnumerator CaptureMyImage()
    {
        imageName = "EvroTroCapturePhoto_" + UnityEngine.Random.Range(1, 20000) + ".png";
        print("Captured image name : " + imageName);
        Application.CaptureScreenshot(imageName);

        yield return new WaitForSeconds(2f);
        captureImage = true;

        NGUITools.SetActive(PanelSuccess, true);

        UILabel lblPath = GameObject.Find("LabelPath").GetComponent<UILabel>();
        lblPath.text = "Image store at location:  " + Application.persistentDataPath
             + "/" + imageName;
        mShowImageSelector = true;
        showHideImageSelector(mShowImageSelector);
        StartCoroutine("HideSuccessMsg");
    }

    public void ClosesuccessMsg()
    {
        NGUITools.SetActive(PanelSuccess, false);
    }

    void showHideImageSelector(bool isImageVisible)
    {
        if (isImageVisible)
        {
            planeImage1.renderer.enabled = true;
            planeImage2.renderer.enabled = true;
            planeImage3.renderer.enabled = true;
        }
        else
        {
            planeImage1.renderer.enabled = false;
            planeImage2.renderer.enabled = false;
            planeImage3.renderer.enabled = false;
        }
    }

    void Update()
    {
		#if UNITY_ANDROID || UNITY_IPHONE && !UNITY_EDITOR
		if(Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			// Record initial touch position.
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
			
			// Determine if the touch is a move.
			if (touch.phase == TouchPhase.Moved)
			{
				if (Vector2.Distance(mTouchStartPos, touch.position) > 40.0f)
				{
					mTouchMoved = true;
					
				}
				
			}
			
			// The touch has ended. Determine if this was a tap within the allotted time.
			else if (touch.phase == TouchPhase.Ended)
			{
				
				if (mTouchMoved == false && mTimeElapsed < 1)
				{
					// A second tap within 500ms cancels the pending tap.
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
		}
		#endif
		if (mTapped)
		{
			if (mTimeElapsedSinceTap >= 0.5f)
			{
				ChangeSonaImage(mTouchStartPos);
				mTapped = false;
			}
			else
			{
				mTimeElapsedSinceTap += Time.deltaTime;
			}
		}
    }

	private void ChangeSonaImage(Vector3 screenPoint)
    {
		Ray newRay = Camera.main.ScreenPointToRay(screenPoint);
        RaycastHit hit = new RaycastHit();
		if (planeImage1.collider.Raycast(newRay, out hit, 10000.0f))
        {
            mainImagePlane.renderer.material.mainTexture = photoImage1;  
        }
        else if (planeImage2.collider.Raycast(newRay, out hit, 10000.0f))
        {
            mainImagePlane.renderer.material.mainTexture = photoImage2;  

        }
        else if (planeImage3.collider.Raycast(newRay, out hit, 10000.0f))
        {
            mainImagePlane.renderer.material.mainTexture = photoImage3;  

        }
    }

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            mShowImageSelector = true;
        }
        else
        {
            mShowImageSelector = false;
        }

    }
   
}
