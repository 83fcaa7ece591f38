// Scenes of the smaller behaviours, one each: Info (InfoScript, InfoButtonClicks, AndroidMapInterface),
// Capture (CaptureImageScript), QRScanner (EasyCodeScannerExample), AssetBundle (LoadMyAssetBundle),
// TextFile (LoadTextFile), TempTarget, Tracking (TrackableEventHandler, WireframeTrackableEventHandler),
// Players (PlayVideoNGUI, VideoPlayerGlobalForEvrotro) and Panels (Developer, ShowHidePanel,
// CloseApplication, MyScreenOrientation, AnimateScript, SlideShowHelper, RotateWithMouse, MyCompass).
using UnityEngine;
using Vuforia;

namespace Example
{
	/// <summary>
	/// Builds one small scene per behaviour; controls with no script attached here are plain named
	/// objects.
	/// </summary>
	public static class SmallScenes
	{
		[Scene("Info")]
		static void Info()
		{
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			GameObject info = Kit.Obj("Info");
			GameObject menu = Kit.Obj("MainMenu", ui);
			GameObject about = Kit.Obj("AboutUs", ui, false);
			GameObject soon = Kit.Obj("ComingSoon", ui, false);
			GameObject terms = Kit.Obj("Terms", ui, false);
			GameObject share = Kit.Obj("ShareVideo", ui, false);
			GameObject social = Kit.Obj("FacebookTwitter", ui, false);
			// InfoScript gets all six panels, but only AboutUs, ComingSoon and Terms get buttons
			// in this builder.
			info.Add<InfoScript>(s =>
			{
				s.mainMenuPanel = menu; s.AboutUsPanel = about; s.ComingSoon = soon;
				s.TermsandConditions = terms; s.ShareVideo = share; s.FacebookTwitter = social;
			});
			info.Add<AndroidMapInterface>();
			// Every InfoButtonClicks names info as objectHavingScript, so the buttons differ only
			// in their ButtonClicked value.
			void Button(GameObject panel, string name, InfoButtonClicks.ButtonClicked clicked) =>
				Kit.Obj(name, panel).Add<InfoButtonClicks>(b => { b.clickedButtonName = clicked; b.objectHavingScript = info; });
			Button(menu, "AboutButton", InfoButtonClicks.ButtonClicked.AboutUsButton);
			Button(menu, "ComingSoonButton", InfoButtonClicks.ButtonClicked.ComingSoonButton);
			Button(menu, "TermsButton", InfoButtonClicks.ButtonClicked.TearnsAndConditionsButton);
			Button(menu, "RateButton", InfoButtonClicks.ButtonClicked.RateAppButton);
			Button(menu, "ShareButton", InfoButtonClicks.ButtonClicked.ShareXploar);
			// Each sub-panel's text is its own name, for example AboutUs, and each gets a
			// BackButton.
			foreach (GameObject panel in new[] { about, soon, terms })
			{
				Kit.Label(panel, "Text", panel.name);
				Button(panel, "BackButton", InfoButtonClicks.ButtonClicked.BackButton);
			}
		}

		[Scene("Capture")]
		static void Capture()
		{
			Kit.MainCamera();
			GameObject target = Kit.Obj("ImageTarget");
			target.Add<ImageTargetBehaviour>(t => t.mTrackableName = "CaptureTarget");
			// The main plane starts with photo 1, the same image later held as photoImage1.
			GameObject main = Kit.Plane("MainImage", target, new Vector3(240, 450, 0), new Vector3(400, 400, 1), false);
			main.renderer.material.mainTexture = Kit.Art("photo 1");
			GameObject ui = Kit.Obj("UI Root");
			GameObject gui = Kit.Obj("PanelGUI", ui);
			// CaptureButton, and CloseButton below, carry no script in this builder.
			Kit.Obj("CaptureButton", gui);
			GameObject success = Kit.Obj("PanelSuccess", ui, false);
			Kit.Label(success, "LabelPath");
			Kit.Obj("CloseButton", success);
			// CaptureImageScript sits on the target; its three thumbnail planes lie in a row at y
			// 100, at x 80, 240 and 400, 160 apart.
			target.Add<CaptureImageScript>(c =>
			{
				c.PanelGUI = gui;
				c.PanelSuccess = success;
				c.mainImagePlane = main;
				c.planeImage1 = Kit.Plane("Image1", target, new Vector3(80, 100, 0), new Vector3(120, 120, 1));
				c.planeImage2 = Kit.Plane("Image2", target, new Vector3(240, 100, 0), new Vector3(120, 120, 1));
				c.planeImage3 = Kit.Plane("Image3", target, new Vector3(400, 100, 0), new Vector3(120, 120, 1));
				c.photoImage1 = Kit.Art("photo 1");
				c.photoImage2 = Kit.Art("photo 2");
				c.photoImage3 = Kit.Art("photo 3");
			});
		}

		[Scene("QRScanner")]
		static void QRScanner()
		{
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			Kit.Obj("ScanButton", ui);
			UILabel label = Kit.Label(ui, "Label", "Scan a code");
			GameObject go = Kit.Obj("GoButton", ui);
			// The scanner gets the label and the Go button; ScanButton has no script here.
			Kit.Obj("QRScanner").Add<EasyCodeScannerExample>(s => { s.displayLabel = label; s.GoButton = go; });
		}

		[Scene("AssetBundle")]
		static void AssetBundle()
		{
			Kit.MainCamera();
			GameObject panel = Kit.Obj("LabelPanel", Kit.Obj("UI Root"), false);
			// The percent label starts at 0% inside the panel, and LoadMyAssetBundle holds both.
			UILabel percent = Kit.Label(panel, "Percent", "0%");
			Kit.Obj("LoadMyAssetBundle").Add<LoadMyAssetBundle>(l => { l.PercentLabel = percent; l.labelUIPanel = panel; });
		}

		[Scene("TextFile")]
		static void TextFile()
		{
			Kit.MainCamera();
			// LoadTextFile takes no fields here.
			Kit.Obj("LoadTextFile").Add<LoadTextFile>();
		}

		[Scene("TempTarget")]
		static void TempTarget()
		{
			Kit.MainCamera();
			Kit.ErrorDisplay(Kit.Obj("UI Root"));
			// TempTarget gets no fields; the scene adds only a camera and an error display beside
			// it.
			Kit.Obj("TempTarget").Add<TempTarget>();
		}

		[Scene("Tracking")]
		static void Tracking()
		{
			Kit.MainCamera();
			// Each target pairs its own event handler with one child plane at unit scale: a
			// VideoPlayerGlobal with no fields set, and a WireframeBehaviour.
			Kit.Obj("ARCamera").Add<QCARBehaviour>();
			GameObject video = Kit.Obj("VideoTarget");
			video.Add<ImageTargetBehaviour>(t => t.mTrackableName = "VideoTarget");
			video.Add<TrackableEventHandler>();
			Kit.Plane("Video", video, Vector3.zero, Vector3.one).Add<VideoPlayerGlobal>();
			GameObject wire = Kit.Obj("WireTarget");
			wire.Add<ImageTargetBehaviour>(t => t.mTrackableName = "WireTarget");
			wire.Add<WireframeTrackableEventHandler>();
			Kit.Plane("Model", wire, Vector3.zero, Vector3.one).Add<WireframeBehaviour>();
		}

		[Scene("Players")]
		static void Players()
		{
			Kit.MainCamera();
			Kit.Obj("ARCamera").Add<QCARBehaviour>();
			// PlayVideoNGUI's only field set is m_path, a bare file name.
			Kit.Obj("PlayButton", Kit.Obj("UI Root")).Add<PlayVideoNGUI>(p => p.m_path = "intro.mp4");
			// VideoPlayerGlobalForEvrotro goes on a plane with no parent and no fields set.
			Kit.Plane("Player", null, Vector3.zero, Vector3.one, false).Add<VideoPlayerGlobalForEvrotro>();
		}

		[Scene("Panels")]
		static void Panels()
		{
			Kit.MainCamera();
			// The orientation is set to LandscapeLeft before any UI is built.
			Kit.Obj("Orientation").Add<MyScreenOrientation>(o => o.iorientation = MyScreenOrientation.UIorientation.LandscapeLeft);
			GameObject ui = Kit.Obj("UI Root");
			GameObject developer = Kit.Obj("Developer", ui);
			// The four Developer objects differ only in their SocialLinks value.
			Kit.Obj("GooglePlus", developer).Add<Developer>(d => d.links = Developer.SocialLinks.GOOGLEPLUS);
			Kit.Obj("Twitter", developer).Add<Developer>(d => d.links = Developer.SocialLinks.TWITTER);
			Kit.Obj("Facebook", developer).Add<Developer>(d => d.links = Developer.SocialLinks.FACEBOOK);
			Kit.Obj("LinkedIn", developer).Add<Developer>(d => d.links = Developer.SocialLinks.LINKEDIN);
			GameObject help = Kit.Obj("HelpPanel", ui, false);
			Kit.Label(help, "Text", "How to scan a target");
			// ShowHidePanel goes on the button, which holds the help panel.
			Kit.Obj("HelpButton", ui).Add<ShowHidePanel>(s => s.panelObject = help);
			GameObject exit = Kit.Obj("ExitPanel", ui, false);
			Kit.Label(exit, "Text", "Quit the app?");
			Kit.Obj("CancelButton", exit);
			Kit.Obj("QuitButton", exit);
			// CloseApplication holds the exit panel; its Cancel and Quit objects have no script.
			Kit.Obj("CloseApplication").Add<CloseApplication>(c => c.exitPanel = exit);
			GameObject fade = Kit.Obj("FadePanel", ui);
			Kit.Label(fade, "Text", "Welcome");
			// AnimateScript's panelToFade is its own object.
			fade.Add<AnimateScript>(a => a.panelToFade = fade);
			UITexture slide = Kit.Picture(ui, "SlideShow");
			// SlideShowHelper sits on the same object as the UITexture it receives as
			// TargetObjectTexture, with three slides and a default image.
			slide.gameObject.Add<SlideShowHelper>(s =>
			{
				s.ImageArray = new[] { Kit.Art("slide 1"), Kit.Art("slide 2"), Kit.Art("slide 3") };
				s.defaultImage = Kit.Art("slide default");
				s.TargetObjectTexture = slide;
			});
			// The model plane has no parent and sits at z 10.
			Kit.Plane("Model", null, new Vector3(0, 0, 10), Vector3.one).Add<RotateWithMouse>();
			Kit.Obj("CompassCamera").Add<MyCompass>();
		}
	}
}
