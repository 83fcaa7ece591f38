// Scenes of the colour-catalogue app: PreDownload (level 0, PredownloadScriptBravalin), MainMenu
// (level 1: MenuSelection and its panels, CheckDisclaimer, CloseBravalinApp, FetchBravalinImages,
// DownloadImages, SlideShowHelperBravalin) and the colour scenes WhiteScene … RedScene (BravalinChangeImage).
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the colour-catalogue scenes, where nearly every control is a CommonButtonClickHandler
	/// given an action string and a target object.
	/// </summary>
	public static class ColourScenes
	{
		/// <summary>
		/// Returns the button's GameObject rather than the handler. Buttons that omit target get a
		/// null objectHavingScript: both PreDownload buttons, the website and Play Store buttons,
		/// and the colour scenes' back button.
		/// </summary>
		static GameObject Button(GameObject parent, string name, string action, GameObject target = null) =>
			Kit.Obj(name, parent).Add<CommonButtonClickHandler>(b => { b.buttonName = action; b.objectHavingScript = target; }).gameObject;

		[Scene("PreDownload")]
		static void PreDownload()
		{
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			Kit.Picture(ui, "Background", Kit.Art("predownload splash"));
			GameObject alert = Kit.Obj("Alert", ui, false);
			Kit.Label(alert, "Message", "Download failed.");
			Button(alert, "RetryButton", "retryPreDownload");
			Button(alert, "CloseButton", "closeAppPredDownload");
			// The alert panel, with its retry and close buttons, is handed to
			// PredownloadScriptBravalin as alertBox.
			Kit.Obj("PredownloadScript").Add<PredownloadScriptBravalin>(p => p.alertBox = alert);
		}

		[Scene("MainMenu")]
		static void MainMenu()
		{
			Kit.MainCamera();
			// Made first and left bare so every button below can target it; the four manager
			// scripts are added at the end, once all the panels they hold exist.
			GameObject manager = Kit.Obj("MenuManager");
			GameObject ui = Kit.Obj("UI Root");
			GameObject disclaimer = Kit.Obj("Disclaimer", ui, false);
			Kit.Label(disclaimer, "Text", "Printed and on-screen colours may differ from the paint.");
			Button(disclaimer, "AcceptButton", "acceptDisclaimer", manager);
			Button(disclaimer, "RejectButton", "rejectDisclaimer", manager);
			GameObject menu = Kit.Obj("Menu", ui);
			GameObject Panel(GameObject parent, string name) => Kit.Obj(name, parent, false);
			// Eleven panels sit under menu, which CheckDisclaimer receives as mainMenu; the three
			// exit panels sit directly under ui.
			GameObject about = Panel(menu, "AboutUs"), main = Panel(menu, "MainMenu"), style = Panel(menu, "ColourStyle"),
				guide = Panel(menu, "ColourGuide"), download = Panel(menu, "DownloadImage"), magAlert = Panel(menu, "MagazineAlert"),
				ar = Panel(menu, "AugmentedReality"), selector = Panel(menu, "ColourSelection"), wait = Panel(menu, "ColourWait"),
				colourAlert = Panel(menu, "ColourAlert"), loading = Panel(menu, "LoadingMessage"),
				exitSelector = Panel(ui, "ExitSelector"), exitDownload = Panel(ui, "ExitDownload"), exitApp = Panel(ui, "ExitApp");

			Button(main, "AboutButton", "openAboutUs", manager);
			Button(main, "StyleButton", "openColorStyle", manager);
			Button(main, "GuideButton", "openColorGuide", manager);
			Button(main, "ARButton", "openAugmentedReality", manager);
			// The only main-menu button aimed at a panel instead of manager: showCloseDialog goes
			// to exitApp.
			Button(main, "QuitButton", "showCloseDialog", exitApp);
			Kit.Label(about, "Text", "About the colour catalogue.");
			Button(about, "WebsiteButton", "openBravalinURL");
			Button(about, "BackButton", "openMainMenu", manager);
			Button(style, "PlayStoreButton", "openPlayURL");
			Button(style, "PlannerButton", "openColorPlanner", manager);
			Button(style, "ExteriorButton", "openExterio", manager);
			Button(style, "ImpressionButton", "openImpression", manager);
			Button(style, "BackButton", "openMainMenu", manager);
			// Builds Magazine1Button to Magazine3Button; for example, i = 2 gives Magazine2Button
			// with action openDownloadImageMag2.
			for (int i = 1; i <= 3; i++) Button(guide, "Magazine" + i + "Button", "openDownloadImageMag" + i, manager);
			Button(guide, "BackButton", "openMainMenu", manager);

			Kit.Label(download, "DownloadNotification");
			Button(download, "BackButton", "openColorGuide", manager);
			// DownloadImages lives on the download panel, so the MagazineRetryButton below targets
			// that panel, not manager, and magAlert is its alertBox.
			download.Add<DownloadImages>(d => { d.objectHavingScript = manager; d.alertBox = magAlert; });
			Kit.Label(magAlert, "Message", "The magazine could not be downloaded.");
			Button(magAlert, "MagazineRetryButton", "RetryMagzineDownload", download);
			// The three magazine panels get indexes 1, 2 and 3 in this order.
			GameObject planner = Magazine(menu, "ColourPlanner", 1, manager), exterior = Magazine(menu, "Exterior", 2, manager),
				impression = Magazine(menu, "Impression", 3, manager);

			Button(ar, "SelectorButton", "loadColorSelection", manager);
			Button(ar, "BackButton", "openMainMenu", manager);
			Kit.Label(loading, "Text", "Loading...");
			string[] colours = { "White", "Violet", "Indigo", "Blue", "Green", "Yellow", "Orange", "Red" };
			// Each colour yields one button and one action, so Green gives GreenButton with
			// loadGreenScene; the colour names match the scene builders further down.
			foreach (string colour in colours) Button(selector, colour + "Button", "load" + colour + "Scene", manager);
			Button(selector, "BackButton", "openAugmentedReality", manager);
			// FetchBravalinImages later gets this label and its wait panel as label and
			// labelObject.
			UILabel progress = Kit.Label(wait, "Progress");
			Kit.Label(colourAlert, "Message", "The colour could not be downloaded.");
			Button(colourAlert, "ColourRetryButton", "retryColorDownload", manager);
			Button(colourAlert, "ColourHideButton", "hideColorErrorBox", manager);
			// The three exit panels get identical text and buttons, all aimed at manager.
			foreach (GameObject exit in new[] { exitSelector, exitDownload, exitApp })
			{
				Kit.Label(exit, "Text", "Close the app?");
				Button(exit, "CloseButton", "closeApp", manager);
				Button(exit, "CancelButton", "cancelExitMainMenu", manager);
			}

			// MenuSelection holds magAlert as mErrorDownload; exitApp is not among its fields and
			// reaches only CloseBravalinApp and CheckDisclaimer.
			manager.Add<MenuSelection>(m =>
			{
				m.mAboutUs = about; m.mMainMenu = main; m.mColorStyle = style; m.mcolorGuide = guide; m.mColorPlanner = planner;
				m.mDownloadImage = download; m.mErrorDownload = magAlert; m.mExterioColor = exterior; m.mImpression = impression;
				m.mColorSelection = selector; m.mColorWaitPanel = wait; m.mPanelExitSelector = exitSelector;
				m.mAugmentedReality = ar; m.mPanelExitDownload = exitDownload; m.mLoadingMsg = loading;
			});
			manager.Add<FetchBravalinImages>(f => { f.alertBox = colourAlert; f.labelObject = wait; f.label = progress; });
			manager.Add<CloseBravalinApp>(c =>
			{
				c.exitPanel = exitSelector; c.exitPanelDownload = exitDownload; c.exitPanelApp = exitApp; c.objectHavingScript = manager;
			});
			manager.Add<CheckDisclaimer>(c => { c.mainMenu = menu; c.disclaimer = disclaimer; c.exitAlert = exitApp; });
		}

		/// <summary>A magazine panel: the page, Next and Previous, and back to the colour guide.</summary>
		static GameObject Magazine(GameObject menu, string name, int index, GameObject manager)
		{
			GameObject panel = Kit.Obj(name, menu, false);
			UITexture page = Kit.Picture(panel, "Page", Kit.Art(name + " cover"));
			// SlideShowHelperBravalin sits on the panel itself, which is why Next and Previous
			// target panel while Back targets manager.
			panel.Add<SlideShowHelperBravalin>(s => { s.MagzineIndex = index; s.TargetObjectTexture = page; });
			Button(panel, "NextButton", "nextImage", panel);
			Button(panel, "PreviousButton", "previousImage", panel);
			Button(panel, "BackButton", "openColorGuide", manager);
			return panel;
		}

		/// <summary>
		/// Eight scene builders share ColourScene and differ only in the colour name.
		/// </summary>
		[Scene("WhiteScene")] static void White() => ColourScene("White");
		[Scene("VioletScene")] static void Violet() => ColourScene("Violet");
		[Scene("IndigoScene")] static void Indigo() => ColourScene("Indigo");
		[Scene("BlueScene")] static void Blue() => ColourScene("Blue");
		[Scene("GreenScene")] static void Green() => ColourScene("Green");
		[Scene("YellowScene")] static void Yellow() => ColourScene("Yellow");
		[Scene("OrangeScene")] static void Orange() => ColourScene("Orange");
		[Scene("RedScene")] static void Red() => ColourScene("Red");

		/// <summary>A room photo and two swatches of the colour's first scheme, as FetchBravalinImages names the files.</summary>
		static void ColourScene(string colour)
		{
			Kit.MainCamera();
			// The room photo is 500 by 400 at (350, 240), and the two swatches stack at x 700, 160
			// apart.
			GameObject room = Kit.Plane("Room", null, new Vector3(350, 240, 0), new Vector3(500, 400, 1), collider: false);
			GameObject shade1 = Kit.Plane("Shade1", null, new Vector3(700, 320, 0), new Vector3(120, 120, 1));
			GameObject shade2 = Kit.Plane("Shade2", null, new Vector3(700, 160, 0), new Vector3(120, 120, 1));
			// File names vary between colours: White gives white1shade1.png; Blue gives
			// Blue1Shade1.png and blue1image1.png; Indigo keeps its capital, as in
			// Indigo1Image1.png.
			string shade = colour == "White" ? "white1shade" : colour + "1Shade";
			string image = colour == "Indigo" ? "Indigo1Image" : colour.ToLower() + "1image";
			Kit.Obj("ChangeImage").Add<BravalinChangeImage>(c =>
			{
				c.mainImagePlane = room; c.planeImage1 = shade1; c.planeImage2 = shade2;
				c.shade1Name = shade + "1.png"; c.shade2Name = shade + "2.png";
				c.image1Name = image + "1.png"; c.image2Name = image + "2.png"; c.image3Name = image + "3.png";
			});
			// The back button has no target and sits on a new UI Root.
			Button(Kit.Obj("UI Root"), "BackButton", "openColorSelectorFromAR");
		}
	}
}
