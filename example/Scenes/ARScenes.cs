// The AR scene, DorretecCloud: cloud recognition (CloudRecoBehaviour and its event handler), the image
// target with the content ContentManager switches (Video, Audio, SocialLinks, All_in_one and its five
// overlay prefabs), the panels and the buttons of CommonButtonClickHandler.
// Screen points are world x, y: the target and its content sit at the origin with scale 1.
using UnityEngine;
using Vuforia;

namespace Example
{
	/// <summary>
	/// Builds the DorretecCloud scene in code: each Add call attaches a script, and its lambda
	/// fills that script's public fields. The helpers at the end build the five All_in_one overlay
	/// roots.
	/// </summary>
	public static class ARScenes
	{
		/// <summary>Where ContentManager fetches TargetAdmin/NAME.txt for a scanned target.</summary>
		public const string TargetAdmin = "http://ar-content.example/server/Showcase/AR/Default/TargetAdmin/";

		[Scene("DorretecCloud")]
		static void DorretecCloud()
		{
			Kit.MainCamera();
			// ARCamera is also the objectHavingScript of the AutoFocus and Torch buttons further
			// down.
			GameObject arCamera = Kit.Obj("ARCamera");
			arCamera.Add<QCARBehaviour>();
			arCamera.Add<CloudRecoMainMenu>();
			// Cloud recognition, its event handler and ResetCloudScan share this object, which the
			// Rescan button below names as its objectHavingScript.
			GameObject cloud = Kit.Obj("CloudRecognition");
			cloud.Add<CloudRecoBehaviour>();
			cloud.Add<CloudRecoEventHandler>();
			cloud.Add<ResetCloudScan>();

			GameObject target = Kit.Obj("ImageTarget");
			target.Add<ImageTargetBehaviour>(t => t.mTrackableName = "ImageTarget");
			target.Add<PelviviaTrackableEventHandler>();
			// All content planes hang under AugmentationObject, a child of the target, and
			// ContentManager is handed this parent rather than the pieces.
			GameObject augmentation = Kit.Obj("AugmentationObject", target);

			GameObject ui = Kit.Obj("UI Root");
			GameObject spinnerHolder = Kit.Obj("VideoSpinner", ui);
			// One spinner prefab and one holder serve both VideoPlayerGlobal instances: the Video
			// plane here and FullscreenVideo further down.
			GameObject spinner = Kit.Prefab("Spinner");
			spinner.Add<UITexture>(t => t.mainTexture = Kit.Art("spinner"));

			GameObject video = Kit.Plane("Video", augmentation, new Vector3(240, 400, 0), new Vector3(400, 300, 1), collider: false);
			video.Add<VideoPlayerGlobal>(v => { v.waitSpinnerHolder = spinnerHolder; v.spinnerPrefab = spinner; });

			GameObject audio = Kit.Obj("Audio", augmentation, false);
			audio.transform.localPosition = new Vector3(240, 250, 0);
			GameObject playButton = Kit.Plane("PlayButton", audio, Vector3.zero, new Vector3(120, 120, 1));
			// The AudioListener goes on the Audio object itself, and PlayAudioFile receives that
			// component together with the play button plane and both button textures.
			audio.Add<PlayAudioFile>(p =>
			{
				p.panelPlayBtn = playButton;
				p.audioListener = audio.Add<AudioListener>();
				p.playBtnTexture = Kit.Art("audio play");
				p.stopBtnTexture = Kit.Art("audio stop");
			});

			GameObject social = Kit.Obj("SocialLinks", augmentation, false);
			// Lays the social buttons in one row at y 100, 80 apart from x 40. Index 0 sits at 40
			// and index 5 at 40 + 80 × 5 = 440, and at width 60 that leaves 20 between neighbours.
			GameObject Button(string name, int i) => Kit.Plane(name, social, new Vector3(40 + 80 * i, 100, 0), new Vector3(60, 60, 1));
			social.Add<SocialLinks>(s =>
			{
				s.FacebookObj = Button("Facebook", 0);
				s.TwitterObj = Button("Twitter", 1);
				s.YoutubeObj = Button("Youtube", 2);
				s.GooglePlusObj = Button("GooglePlus", 3);
				s.LinkedINObj = Button("LinkedIn", 4);
				s.CustomObj = Button("Custom", 5);
			});

			// AllinOneLoad gets a fresh root from each helper below, one per overlay kind.
			Kit.Obj("All_in_one", augmentation).Add<AllinOneLoad>(a =>
			{
				a.videoARGameObject = VideoARPrefab();
				a.bgImageGameObject = BackgroundImagePrefab();
				a.webLinksGameObject = WebLinkPrefab();
				a.audioGameObject = AudioARPrefab();
				a.slideshowGameObject = SlideShowPrefab();
			});

			// Created bare here because the Close, CloseDialog and CloseApp buttons name it as
			// their target; the ContentManager script itself is added last, once every panel it
			// holds exists.
			GameObject contentManager = Kit.Obj("ContentManager");
			Kit.Obj("FullscreenVideo").Add<VideoPlayerGlobal>(v => { v.waitSpinnerHolder = spinnerHolder; v.spinnerPrefab = spinner; });

			UILabel header = Kit.Label(ui, "Header");
			GameObject scanHint = Kit.Obj("ScanHint", ui);
			Kit.Label(scanHint, "Text", "Point the camera at a printed target");
			GameObject videoHint = Kit.Obj("VideoHint", ui, false);
			Kit.Label(videoHint, "Text", "Tap the video to see it full screen");

			GameObject utility = Kit.Obj("Utility", ui);
			Kit.Obj("AutoFocus", utility).Add<CommonButtonClickHandler>(b => { b.buttonName = "AutoFocus"; b.objectHavingScript = arCamera; });
			Kit.Obj("Torch", utility).Add<CommonButtonClickHandler>(b => { b.buttonName = "TorchToggle"; b.objectHavingScript = arCamera; });
			Kit.Obj("Close", utility).Add<CommonButtonClickHandler>(b => { b.buttonName = "ShowCloseDialog"; b.objectHavingScript = contentManager; });
			// Help carries both ShowHidePanel and a button handler, so ToggleHelpPanel and the
			// Hide button inside the panel both address help, not helpPanel.
			GameObject help = Kit.Obj("Help", utility);
			GameObject helpPanel = Kit.Obj("HelpPanel", ui, false);
			Kit.Label(helpPanel, "Text", "Scan a target, then tap the content on it");
			help.Add<ShowHidePanel>(p => p.panelObject = helpPanel);
			help.Add<CommonButtonClickHandler>(b => { b.buttonName = "ToggleHelpPanel"; b.objectHavingScript = help; });
			Kit.Obj("Hide", helpPanel).Add<CommonButtonClickHandler>(b => { b.buttonName = "HideHelpPanel"; b.objectHavingScript = help; });

			GameObject rescanPanel = Kit.Obj("RescanPanel", ui);
			Kit.Obj("Rescan", rescanPanel).Add<CommonButtonClickHandler>(b => { b.buttonName = "Rescan"; b.objectHavingScript = cloud; });

			// The DownloadNotification label has no text of its own; the whole panel goes to
			// ContentManager as panelDownloadProgress.
			GameObject progress = Kit.Obj("DownloadProgress", ui, false);
			Kit.Label(progress, "Text", "Downloading");
			Kit.Label(progress, "DownloadNotification");

			GameObject closePanel = Kit.Obj("CloseAppPanel", ui, false);
			Kit.Label(closePanel, "Text", "Close the app?");
			Kit.Obj("CloseDialog", closePanel).Add<CommonButtonClickHandler>(b => { b.buttonName = "CloseDialog"; b.objectHavingScript = contentManager; });
			Kit.Obj("CloseApp", closePanel).Add<CommonButtonClickHandler>(b => { b.buttonName = "CloseApp"; b.objectHavingScript = contentManager; });
			Kit.ErrorDisplay(ui);

			// HeaderLabel takes the UILabel itself, the two loading fields take Kit.Art images,
			// and the rest take GameObjects.
			contentManager.Add<ContentManager>(c =>
			{
				c.LoadingSpinner = Kit.Art("loading spinner");
				c.LoadingBackground = Kit.Art("loading background");
				c.AugmentationObject = augmentation;
				c.panelDownloadProgress = progress;
				c.CloseAppPanel = closePanel;
				c.RescanButtonPanel = rescanPanel;
				c.ScanHintPanel = scanHint;
				c.VideoHintTextPanel = videoHint;
				c.UtilityPanel = utility;
				c.HeaderLabel = header;
			});
		}

		// The All_in_one overlays: a prefab root with a renderer (and a collider when it is tapped).
		static GameObject Overlay(string name, bool collider = true)
		{
			// Every overlay root gets a MeshRenderer; only BackgroundImage and Slide pass false
			// and so go without a BoxCollider.
			GameObject go = Kit.Prefab(name);
			go.Add<MeshRenderer>();
			if (collider) go.Add<BoxCollider>();
			return go;
		}

		/// <summary>
		/// Builds a new three-frame array on each call, so WebLinks and AudioAR never share one
		/// array.
		/// </summary>
		static Texture[] WaitAnimation() => new Texture[] { Kit.Art("wait 1"), Kit.Art("wait 2"), Kit.Art("wait 3") };

		static GameObject VideoARPrefab()
		{
			GameObject go = Overlay("VideoAR");
			// The spinner child is scaled to 0.2 and offset to z −0.5 from the overlay root, and
			// VideoAR holds it as SpinnerObject.
			GameObject spinner = Kit.Plane("Spinner", go, new Vector3(0, 0, -0.5f), new Vector3(0.2f, 0.2f, 1), collider: false);
			go.Add<VideoAR>(v => v.SpinnerObject = spinner);
			return go;
		}

		static GameObject BackgroundImagePrefab()
		{
			GameObject go = Overlay("BackgroundImage", collider: false);
			go.Add<BackGroungImage>();
			return go;
		}

		static GameObject WebLinkPrefab()
		{
			GameObject go = Overlay("WebLink");
			go.Add<WebLinks>(w => w.gifTextures = WaitAnimation());
			return go;
		}

		static GameObject AudioARPrefab()
		{
			GameObject go = Overlay("AudioAR");
			// The Play plane is a child of the overlay, and its AudioPlayClick names the overlay
			// root, which carries AudioAR, as AudioARScriptObject.
			GameObject play = Kit.Plane("Play", go, new Vector3(0, 0, -1), new Vector3(0.4f, 0.4f, 1));
			play.Add<AudioPlayClick>(p => p.AudioARScriptObject = go);
			go.Add<AudioAR>(a =>
			{
				a.audioSource = go.GetComponent<AudioSource>();
				a.audioListener = go.Add<AudioListener>();
				a.playObj = play;
				a.playTexture = Kit.Art("audio play");
				a.stopTexture = Kit.Art("audio stop");
				a.gifTextures = WaitAnimation();
			});
			return go;
		}

		static GameObject SlideShowPrefab()
		{
			// The slide is a separate Overlay root with no collider, handed to SlideShowAR as
			// singleSlide; the SlideShowAR root is a plain prefab without Overlay's renderer.
			GameObject slide = Overlay("Slide", collider: false);
			slide.Add<slide>();
			GameObject go = Kit.Prefab("SlideShowAR");
			GameObject spinner = Kit.Plane("Spinner", go, new Vector3(0, 0, -0.5f), new Vector3(0.2f, 0.4f, 1), collider: false);
			go.Add<SlideShowAR>(s => { s.SpinnerWaitObject = spinner; s.singleSlide = slide; });
			// Previous and Next sit at x −0.4 and 0.4, 0.2 wide with scale 1 in y, at z −1. Both
			// name go as ObjectHavingScript and differ only in clickedName.
			Kit.Plane("Previous", go, new Vector3(-0.4f, 0, -1), new Vector3(0.2f, 1, 1)).Add<SlideNextPrevClick>(c =>
			{
				c.ObjectHavingScript = go;
				c.clickedName = SlideNextPrevClick.ClickName.PREVIOUS;
			});
			Kit.Plane("Next", go, new Vector3(0.4f, 0, -1), new Vector3(0.2f, 1, 1)).Add<SlideNextPrevClick>(c =>
			{
				c.ObjectHavingScript = go;
				c.clickedName = SlideNextPrevClick.ClickName.NEXT;
			});
			return go;
		}
	}
}
