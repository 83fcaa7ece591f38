/*
 * Downloads a JSON description of a target from TargetUrl and builds its AR content as children of
 * this object. Setting run, from the Inspector or another script, makes Update call
 * initAllinOneLoad once. That call starts a WWW request and raises isTargetDownloadActive, and
 * Update then polls LoadTarget every frame until the request finishes or fails. On success
 * ProcessTarget parses the text and, for each of five content kinds, clones the matching prefab,
 * initialises its component and parents it here, so RemoveAllChildObjects can clear everything
 * that was built.
 */
using System;
using UnityEngine;
public class AllinOneLoad : MonoBehaviour
{
	public GameObject videoARGameObject;

	public GameObject bgImageGameObject;

	public GameObject webLinksGameObject;

	public GameObject audioGameObject;

	public GameObject slideshowGameObject;

	/// <summary>
	/// One-shot trigger: Update clears it before acting, so each true value starts exactly one
	/// download.
	/// </summary>
	public bool run;

	public string TargetUrl = string.Empty;

	/// <summary>
	/// Pending request; it is non-null only from initAllinOneLoad until the frame in which
	/// LoadTarget handles completion or an error.
	/// </summary>
	private WWW wwwtargetJson;

	private bool isTargetDownloadActive;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.run)
		{
			// Cleared first so the next frame does not start a second request.
			this.run = false;
			this.initAllinOneLoad();
		}
		if (this.isTargetDownloadActive)
		{
			this.LoadTarget();
		}
	}

	private void LoadTarget()
	{
		if (this.wwwtargetJson != null)
		{
			// While the request is still running without an error, neither branch matches and the
			// check repeats on the next frame.
			if (this.wwwtargetJson.error == null && this.wwwtargetJson.isDone)
			{
				this.ProcessTarget(this.wwwtargetJson.text);
				this.wwwtargetJson = null;
				this.isTargetDownloadActive = false;
			}
			else if (this.wwwtargetJson.error != null)
			{
				// On error the request is dropped and polling stops, so nothing is built.
				ErrorMsg.New("Error Loading video from device.", this.wwwtargetJson.error);
				this.wwwtargetJson = null;
				this.isTargetDownloadActive = false;
			}
		}
	}

	/// <summary>
	/// Builds everything in one synchronous call; the text must hold a "targetDetails" object that
	/// ToJSON turns into an AllInOneParser, or the cast throws before anything is created.
	/// </summary>
	public void ProcessTarget(string text)
	{
		JSON json = new JSON();
		json.serialized = text;
		AllInOneParser allInOneParser = (AllInOneParser)json.ToJSON("targetDetails");
		// Each content kind is optional: a null array skips it and an empty array creates nothing.
		if (allInOneParser.getVideoArClass() != null)
		{
			AllInOneParser.VideoArClass[] videoArClass = allInOneParser.getVideoArClass();
			for (int i = 0; i < videoArClass.Length; i++)
			{
				AllInOneParser.VideoArClass videoArInfo = videoArClass[i];
				// Only the position goes to Instantiate; rotation and scale are passed into
				// initVideoAR instead.
				GameObject videoARObject = (GameObject)UnityEngine.Object.Instantiate(this.videoARGameObject, videoArInfo.getPosition(), Quaternion.identity);
				VideoAR videoAR = videoARObject.GetComponent<VideoAR>();
				videoAR.initVideoAR(videoArInfo.getVideoName(), videoArInfo.getSaveImgToDevice(), videoArInfo.getVersion(), videoArInfo.getVideoARUrl(), videoArInfo.getVideoImage(), videoArInfo.getScale(), videoArInfo.getPosition(), videoArInfo.getRotation());
				// Setting parent keeps the world position given by Instantiate and makes the clone
				// a child that RemoveAllChildObjects will find.
				videoARObject.transform.parent = base.transform;
				// Runs after init and parenting, the same order used for every other kind below.
				videoAR.setTextureProperties();
				// Called only after the values have been copied into the component.
				videoArInfo.DestroyObject();
			}
		}
		if (allInOneParser.getBgImageClass() != null)
		{
			AllInOneParser.BackgroundImageClass[] bgImageClass = allInOneParser.getBgImageClass();
			for (int j = 0; j < bgImageClass.Length; j++)
			{
				AllInOneParser.BackgroundImageClass backgroundImageClass = bgImageClass[j];
				GameObject bgImageObject = (GameObject)UnityEngine.Object.Instantiate(this.bgImageGameObject, backgroundImageClass.getPosition(), Quaternion.identity);
				BackGroungImage backGroungImage = bgImageObject.GetComponent<BackGroungImage>();
				backGroungImage.initBackGroungImage(backgroundImageClass.getSaveToDevice(), backgroundImageClass.getName(), backgroundImageClass.getVersion(), backgroundImageClass.getImageUrl(), backgroundImageClass.getScale(), backgroundImageClass.getPosition(), backgroundImageClass.getRotation());
				bgImageObject.transform.parent = base.transform;
				backGroungImage.setTextureProperties();
				backgroundImageClass.DestroyObject();
			}
		}
		if (allInOneParser.getWebLinkClass() != null)
		{
			AllInOneParser.WebLinkClass[] webLinkClass = allInOneParser.getWebLinkClass();
			for (int k = 0; k < webLinkClass.Length; k++)
			{
				AllInOneParser.WebLinkClass webLinkInfo = webLinkClass[k];
				GameObject webLinksObject = (GameObject)UnityEngine.Object.Instantiate(this.webLinksGameObject, webLinkInfo.getPosition(), Quaternion.identity);
				WebLinks webLinks = webLinksObject.GetComponent<WebLinks>();
				webLinks.initWebLinks(webLinkInfo.getSaveToDevice(), webLinkInfo.getName(), webLinkInfo.getVersion(), webLinkInfo.getWebUrl(), webLinkInfo.getImageUrl(), webLinkInfo.getScale(), webLinkInfo.getPosition(), webLinkInfo.getRotation());
				webLinksObject.transform.parent = base.transform;
				webLinks.setTextureProperties();
				webLinkInfo.DestroyObject();
			}
		}
		if (allInOneParser.getAudioARClass() != null)
		{
			AllInOneParser.AudioARClass[] audioARClass = allInOneParser.getAudioARClass();
			for (int l = 0; l < audioARClass.Length; l++)
			{
				AllInOneParser.AudioARClass audioARInfo = audioARClass[l];
				GameObject audioObject = (GameObject)UnityEngine.Object.Instantiate(this.audioGameObject, audioARInfo.getPosition(), Quaternion.identity);
				AudioAR audioAR = audioObject.GetComponent<AudioAR>();
				audioAR.initAudioAR(audioARInfo.getSaveImgTDevice(), audioARInfo.getVersion(), audioARInfo.getAudioUrl(), audioARInfo.getAudioName(), audioARInfo.getImageUrl(), audioARInfo.getScale(), audioARInfo.getPosition(), audioARInfo.getRotation());
				audioObject.transform.parent = base.transform;
				audioAR.setTextureProperties();
				audioARInfo.DestroyObject();
			}
		}
		if (allInOneParser.getSlideShowARClass() != null)
		{
			AllInOneParser.SlideShowARClass[] slideShowARClass = allInOneParser.getSlideShowARClass();
			for (int m = 0; m < slideShowARClass.Length; m++)
			{
				AllInOneParser.SlideShowARClass slideShowARInfo = slideShowARClass[m];
				GameObject slideshowObject = (GameObject)UnityEngine.Object.Instantiate(this.slideshowGameObject, slideShowARInfo.getPosition(), Quaternion.identity);
				SlideShowAR slideShowAR = slideshowObject.GetComponent<SlideShowAR>();
				slideShowAR.InitSlideShowAR(slideShowARInfo.getInterval(), slideShowARInfo.getIs3D(), slideShowARInfo.getSaveToDevice(), slideShowARInfo.getScale(), slideShowARInfo.getPosition(), slideShowARInfo.getRotation(), slideShowARInfo.GetSlides());
				slideshowObject.transform.parent = base.transform;
				slideShowAR.setTextureProperties();
				slideShowARInfo.DestroyObject();
			}
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so enumerating base.transform while destroying
	/// still visits every child.
	/// </summary>
	public void RemoveAllChildObjects()
	{
		foreach (Transform transform in base.transform)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	public void initAllinOneLoad()
	{
		// A null or empty TargetUrl makes the call do nothing, and a second call before completion
		// replaces the pending request.
		if (this.TargetUrl != null && this.TargetUrl.Length > 0)
		{
			this.wwwtargetJson = new WWW(this.TargetUrl);
			this.isTargetDownloadActive = true;
		}
	}
}
