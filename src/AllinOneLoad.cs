using System;
using UnityEngine;
public class AllinOneLoad : MonoBehaviour
{
	public GameObject videoARGameObject;

	public GameObject bgImageGameObject;

	public GameObject webLinksGameObject;

	public GameObject audioGameObject;

	public GameObject slideshowGameObject;

	public bool run;

	public string TargetUrl = string.Empty;

	private WWW wwwtargetJson;

	private bool isTargetDownloadActive;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.run)
		{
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
			if (this.wwwtargetJson.error == null && this.wwwtargetJson.isDone)
			{
				this.ProcessTarget(this.wwwtargetJson.text);
				this.wwwtargetJson = null;
				this.isTargetDownloadActive = false;
			}
			else if (this.wwwtargetJson.error != null)
			{
				ErrorMsg.New("Error Loading video from device.", this.wwwtargetJson.error);
				this.wwwtargetJson = null;
				this.isTargetDownloadActive = false;
			}
		}
	}

	public void ProcessTarget(string text)
	{
		JSON jSON = new JSON();
		jSON.serialized = text;
		AllInOneParser allInOneParser = (AllInOneParser)jSON.ToJSON("targetDetails");
		if (allInOneParser.getVideoArClass() != null)
		{
			AllInOneParser.VideoArClass[] videoArClass = allInOneParser.getVideoArClass();
			for (int i = 0; i < videoArClass.Length; i++)
			{
				AllInOneParser.VideoArClass videoArClass2 = videoArClass[i];
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.videoARGameObject, videoArClass2.getPosition(), Quaternion.identity);
				VideoAR component = gameObject.GetComponent<VideoAR>();
				component.initVideoAR(videoArClass2.getVideoName(), videoArClass2.getSaveImgToDevice(), videoArClass2.getVersion(), videoArClass2.getVideoARUrl(), videoArClass2.getVideoImage(), videoArClass2.getScale(), videoArClass2.getPosition(), videoArClass2.getRotation());
				gameObject.transform.parent = base.transform;
				component.setTextureProperties();
				videoArClass2.DestroyObject();
			}
		}
		if (allInOneParser.getBgImageClass() != null)
		{
			AllInOneParser.BackgroundImageClass[] bgImageClass = allInOneParser.getBgImageClass();
			for (int j = 0; j < bgImageClass.Length; j++)
			{
				AllInOneParser.BackgroundImageClass backgroundImageClass = bgImageClass[j];
				GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.bgImageGameObject, backgroundImageClass.getPosition(), Quaternion.identity);
				BackGroungImage component2 = gameObject2.GetComponent<BackGroungImage>();
				component2.initBackGroungImage(backgroundImageClass.getSaveToDevice(), backgroundImageClass.getName(), backgroundImageClass.getVersion(), backgroundImageClass.getImageUrl(), backgroundImageClass.getScale(), backgroundImageClass.getPosition(), backgroundImageClass.getRotation());
				gameObject2.transform.parent = base.transform;
				component2.setTextureProperties();
				backgroundImageClass.DestroyObject();
			}
		}
		if (allInOneParser.getWebLinkClass() != null)
		{
			AllInOneParser.WebLinkClass[] webLinkClass = allInOneParser.getWebLinkClass();
			for (int k = 0; k < webLinkClass.Length; k++)
			{
				AllInOneParser.WebLinkClass webLinkClass2 = webLinkClass[k];
				GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(this.webLinksGameObject, webLinkClass2.getPosition(), Quaternion.identity);
				WebLinks component3 = gameObject3.GetComponent<WebLinks>();
				component3.initWebLinks(webLinkClass2.getSaveToDevice(), webLinkClass2.getName(), webLinkClass2.getVersion(), webLinkClass2.getWebUrl(), webLinkClass2.getImageUrl(), webLinkClass2.getScale(), webLinkClass2.getPosition(), webLinkClass2.getRotation());
				gameObject3.transform.parent = base.transform;
				component3.setTextureProperties();
				webLinkClass2.DestroyObject();
			}
		}
		if (allInOneParser.getAudioARClass() != null)
		{
			AllInOneParser.AudioARClass[] audioARClass = allInOneParser.getAudioARClass();
			for (int l = 0; l < audioARClass.Length; l++)
			{
				AllInOneParser.AudioARClass audioARClass2 = audioARClass[l];
				GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(this.audioGameObject, audioARClass2.getPosition(), Quaternion.identity);
				AudioAR component4 = gameObject4.GetComponent<AudioAR>();
				component4.initAudioAR(audioARClass2.getSaveImgTDevice(), audioARClass2.getVersion(), audioARClass2.getAudioUrl(), audioARClass2.getAudioName(), audioARClass2.getImageUrl(), audioARClass2.getScale(), audioARClass2.getPosition(), audioARClass2.getRotation());
				gameObject4.transform.parent = base.transform;
				component4.setTextureProperties();
				audioARClass2.DestroyObject();
			}
		}
		if (allInOneParser.getSlideShowARClass() != null)
		{
			AllInOneParser.SlideShowARClass[] slideShowARClass = allInOneParser.getSlideShowARClass();
			for (int m = 0; m < slideShowARClass.Length; m++)
			{
				AllInOneParser.SlideShowARClass slideShowARClass2 = slideShowARClass[m];
				GameObject gameObject5 = (GameObject)UnityEngine.Object.Instantiate(this.slideshowGameObject, slideShowARClass2.getPosition(), Quaternion.identity);
				SlideShowAR component5 = gameObject5.GetComponent<SlideShowAR>();
				component5.InitSlideShowAR(slideShowARClass2.getInterval(), slideShowARClass2.getIs3D(), slideShowARClass2.getSaveToDevice(), slideShowARClass2.getScale(), slideShowARClass2.getPosition(), slideShowARClass2.getRotation(), slideShowARClass2.GetSlides());
				gameObject5.transform.parent = base.transform;
				component5.setTextureProperties();
				slideShowARClass2.DestroyObject();
			}
		}
	}

	public void RemoveAllChildObjects()
	{
		foreach (Transform transform in base.transform)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	public void initAllinOneLoad()
	{
		if (this.TargetUrl != null && this.TargetUrl.Length > 0)
		{
			this.wwwtargetJson = new WWW(this.TargetUrl);
			this.isTargetDownloadActive = true;
		}
	}
}
