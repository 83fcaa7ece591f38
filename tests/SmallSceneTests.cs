/*
 * These tests start each smaller scene on its own in the host and check the panels, URLs opened,
 * Android calls, files and video commands it prints or writes. Served URLs map to files under
 * ContentRoot, so deleting such a file makes the next request fail. That is how the fallback paths
 * are reached. The last two tests call the comparer and JSON extensions with no scene at all.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

namespace Tests
{
	/// <summary>The smaller scenes, each from its own start, and the library calls with no scene.</summary>
	public class SmallSceneTests : HostTest
	{
		const string FilterUrl = "http://203.0.113.10/unityData/DorretecShowcase/AR/TextAR/DorretecFilterList.lst";
		const string TempTargetUrl = "http://192.168.1.108/unityData/DorretecShowcase/AR/ClientCatalogue/ShowCase/TargetAdmin/JaldazaCar.txt";
		const string BundleUrl = "http://assets.example/videos/bundles/chopper.android.unity3d";
		// Game seconds a download may take: frames run faster than real time, and a first request is slow.
		const float Download = 60;

		/// <summary>
		/// GameObject.Find returns only active objects, so this also tells whether a panel is
		/// shown.
		/// </summary>
		bool Active(string path) => GameObject.Find(path) != null;

		[Fact]
		public void InfoButtonsSwitchPanelsRateOpensTheStoreAndShareCallsAndroid()
		{
			Host.Start("Info");
			Host.Execute("click UI Root/MainMenu/AboutButton");
			// Each button shows its panel and hides the one before it; Back returns to the main
			// menu.
			Assert.True(Active("UI Root/AboutUs") && !Active("UI Root/MainMenu"));
			Host.Execute("click UI Root/AboutUs/BackButton");
			Host.Execute("click UI Root/MainMenu/TermsButton");
			Assert.True(Active("UI Root/Terms") && !Active("UI Root/AboutUs"));
			Host.Execute("click UI Root/Terms/BackButton");
			Host.Execute("click UI Root/MainMenu/ComingSoonButton");
			Host.Execute("click UI Root/ComingSoon/BackButton");
			Host.Execute("click UI Root/MainMenu/RateButton");
			Host.Execute("click UI Root/MainMenu/ShareButton");
			// Every click must find its target; a bad path would print "bad command".
			Assert.DoesNotContain("bad command", Printed);
			Assert.Contains("open-url: https://play.google.com/store/apps/details?id=", Printed);
			Assert.Contains("currentActivity.SocialMessageAdvanced(\"Experience augmented reality with XPLOAR.\", \"Share XPLOAR Augmented Reality\", "
				+ "\"http://onelink.to/example\", \"http://demos.example/Showcase/AR/XPLOAR/Default/ImageFiles/video.png\")", Printed);
		}

		[Fact]
		public void CaptureHidesTheGuiSavesAPhotoShowsItsPathAndATapSwapsTheMainImage()
		{
			Host.Start("Capture");
			// Capturing hides the GUI so it is not in the photo.
			Host.Execute("call ImageTarget CapturePhoto");
			Assert.False(Active("UI Root/PanelGUI"));
			Assert.True(Host.RunUntil(() => Active("UI Root/PanelSuccess"), 5));
			// Exactly one photo file must match the name pattern; Single throws on none or
			// several.
			string photo = Directory.GetFiles(DataPath, "EvroTroCapturePhoto_*.png").Single();
			Assert.Equal(Application.BlankPng, File.ReadAllBytes(photo));
			Assert.Equal("Image store at location:  " + DataPath + "/" + Path.GetFileName(photo), Host.Find("LabelPath").GetComponent<UILabel>().text);
			// Afterwards the GUI comes back within 3 seconds, and the second image is shown.
			Assert.True(Host.RunUntil(() => Active("UI Root/PanelGUI"), 3));
			Assert.True(Host.Find("ImageTarget/Image2").renderer.enabled);

			Host.Tap(240, 100);
			Host.Wait(0.6f);
			// After the tap and 0.6 seconds, the main image must have the second photo's texture.
			Assert.Equal("art:photo 2", Host.Find("ImageTarget/MainImage").renderer.material.mainTexture.name);
		}

		[Fact]
		public void QRScannerShowsTheTextAndOffersGoOnlyForAWebAddress()
		{
			Host.Start("QRScanner");
			// A code read before startScanner is ignored.
			Host.Execute("qr too early");
			Assert.Contains("qr: ignored", Printed);
			Host.Execute("call QRScanner startScanner");
			Host.Execute("qr just text");
			Assert.Equal("just text", Host.Find("UI Root/Label").GetComponent<UILabel>().text);
			// Go shows only for a text that is a web address.
			Assert.False(Active("UI Root/GoButton"));
			Host.Execute("call QRScanner startScanner");
			Host.Execute("qr https://example.com/offer");
			Assert.True(Active("UI Root/GoButton"));
			Host.Execute("call QRScanner RedirectQRUrl");
			Assert.Contains("open-url: https://example.com/offer", Printed);
			Host.Execute("call QRScanner startScanner");
			// Restarting the scanner hides Go again.
			Assert.False(Active("UI Root/GoButton"));
		}

		[Fact]
		public void AssetBundleIsDownloadedSavedAndPlacedThenComesFromTheDevice()
		{
			Serve(BundleUrl, "chopper\n");
			Host.Start("AssetBundle");
			UILabel percent = Host.Find("UI Root/LabelPanel/Percent").GetComponent<UILabel>();
			// The first run downloads the bundle, shows 100%, hides the progress panel and saves
			// the bytes unchanged to the data folder.
			Assert.True(Host.RunUntil(() => Active("chopper(Clone)"), Download));
			Assert.Equal("100%", percent.text);
			Assert.False(Active("UI Root/LabelPanel"));
			Assert.Equal("chopper\n", File.ReadAllText(Data("chopper.android.unity3d")));

			// With the served file removed, the second run can only succeed from the saved copy.
			File.Delete(Path.Combine(ContentRoot, "assets.example/videos/bundles/chopper.android.unity3d"));
			Host.Start("AssetBundle");
			Assert.True(Host.RunUntil(() => Active("chopper(Clone)"), Download));
			Assert.Contains("Loaded from Local Path", Printed);
		}

		[Fact]
		public void TextFileWritesTheFilterListToTheDeviceThenOpensTheARSceneAlsoWhenTheDownloadFails()
		{
			Serve(FilterUrl, "paint\nwall\n");
			Host.Start("TextFile");
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "DorretecCloud", Download));
			// The served list is written unchanged to the device before the scene changes.
			Assert.Equal("paint\nwall\n", File.ReadAllText(Data("DorretecFilterList.lst")));

			// With the list no longer served, the scene must still move on to the AR scene.
			File.Delete(Path.Combine(ContentRoot, "203.0.113.10/unityData/DorretecShowcase/AR/TextAR/DorretecFilterList.lst"));
			Host.Start("TextFile");
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "DorretecCloud", Download));
		}

		[Fact]
		public void TempTargetPutsTheTargetFileValuesIntoCloudTargetClassOrShowsTheError()
		{
			Host.Start("TempTarget");
			// With nothing served, the target file fails to load and the error panel shows its
			// header.
			Assert.True(Host.RunUntil(() => Active("UI Root/ErrorDisplay/Panel"), Download));
			Assert.Equal("Error Loading Metadata", Host.Find("UI Root/ErrorDisplay/Panel/Header").GetComponent<UILabel>().text);

			Serve(TempTargetUrl, "{\"targetDetails\":{\"arType\":\"3D\",\"targetName\":\"JaldazaCar\",\"3dDetails\":{\"bundleUrl\":\"" + BundleUrl
				+ "\",\"assetName\":\"chopper\",\"typeIndex\":2,\"animationName\":\"Fly\",\"localScale\":{\"x\":2,\"y\":2,\"z\":2}}}}");
			Host.Start("TempTarget");
			CloudTargetClass target = CloudTargetClass.getInstance();
			// The served file's values land in the CloudTargetClass singleton; the test waits
			// until the type is set, then checks the rest.
			Assert.True(Host.RunUntil(() => target.getARType() == "3D", Download));
			Assert.Equal(BundleUrl, target.getBundleURL());
			Assert.Equal("chopper", target.getAssetName());
			Assert.Equal(2, target.getTypeIndex());
			Assert.Equal("Fly", target.getAnimationName());
			Assert.Equal(new Vector3(2, 2, 2), target.getScaleLocal());
		}

		[Fact]
		public void TrackingShowsAndHidesTheTargetsAndPlaysTheAutoplayVideoUntil2SecondsAfterLost()
		{
			Serve("http://videos.example/promo.mp4", "video");
			Host.Start("Tracking");
			Assert.False(Host.Find("VideoTarget/Video").renderer.enabled);
			Host.Execute("call VideoTarget/Video SetPath http://videos.example/promo.mp4 True False");
			// Cancelling before the target is found leaves the first play to the found event,
			// which starts from 0.
			Host.Execute("call VideoTarget/Video CancelVideoPlay");
			Host.Execute("track found");
			Assert.Contains("video: play http://videos.example/promo.mp4 from 0", Printed);
			Assert.True(Host.Find("VideoTarget/Video").renderer.enabled && Host.Find("VideoTarget/Video").collider.enabled);

			Host.Execute("track lost");
			// Losing the target hides the video at once and turns off the other target's collider
			// and wireframe.
			Assert.False(Host.Find("VideoTarget/Video").renderer.enabled || Host.Find("WireTarget/Model").collider.enabled);
			Assert.False(Host.Find("WireTarget/Model").GetComponent<WireframeBehaviour>().enabled);
			// The pause comes only after about 2 seconds: at 1.8 seconds none is printed, and by
			// 2.2 seconds one is.
			Host.Wait(1.8f);
			Assert.DoesNotContain("video: pause", Printed);
			Host.Wait(0.4f);
			Assert.Contains("video: pause http://videos.example/promo.mp4", Printed);

			Host.Execute("track found WireTarget");
			Assert.True(Host.Find("WireTarget/Model").renderer.enabled);
			// Finding a different target shows its model and leaves the video hidden.
			Assert.False(Host.Find("VideoTarget/Video").renderer.enabled);
		}

		[Fact]
		public void PlayersPlayTheClickedFileAndTheVideoGivenBySetPath()
		{
			File.WriteAllBytes(Data("intro.mp4"), new byte[1]);
			Serve("http://videos.example/demo.mp4", "video");
			Host.Start("Players");
			Host.Execute("click UI Root/PlayButton");
			// The button plays the local file by its full data path, fullscreen, from 0.
			Assert.Contains("video: play " + Data("intro.mp4") + " fullscreen from 0", Printed);

			Host.Execute("call Player SetPath http://videos.example/demo.mp4 True False");
			Assert.True(Host.RunUntil(() => Printed.Contains("video: play http://videos.example/demo.mp4 fullscreen from 0"), 1));
			Host.Frames(1);
			// After a fullscreen play starts, the next frame turns off the AR camera's
			// QCARBehaviour.
			Assert.False(Host.Find("ARCamera").GetComponent<QCARBehaviour>().enabled);
			// Counts plays of the demo URL: Split gives one more piece than there are matches.
			int Plays() => Printed.Split("video: play http://videos.example/demo.mp4").Length - 1;
			Host.Execute("call Player SetPath http://videos.example/demo.mp4 False False");
			Host.Frames(3);
			// SetPath with False must not play again, so the count stays 1.
			Assert.Equal(1, Plays());

			Host.Execute("call Player SetPath http://videos.example/gone.mp4 True False");
			Host.Frames(2);
			// A URL that is not served logs a failed load and never plays.
			Assert.Contains("video: load http://videos.example/gone.mp4 (not found)", Printed);
			Assert.DoesNotContain("video: play http://videos.example/gone.mp4", Printed);
			Host.Execute("call Player SetPath http://videos.example/demo.mp4 True False");
			// A good URL after a failed one plays again, making two plays.
			Assert.True(Host.RunUntil(() => Plays() == 2, 1));
		}

		[Fact]
		public void PanelsOpenProfilesShowAndHideHelpAndAskBeforeQuitting()
		{
			Host.Start("Panels");
			Host.Execute("click UI Root/Developer/Twitter");
			Host.Execute("click UI Root/Developer/LinkedIn");
			// Both profile buttons open their pages in click order; removing \r makes the check
			// the same on any line ending.
			Assert.Contains("open-url: https://twitter.com/example_creator\nopen-url: http://www.linkedin.com/profile/", Printed.Replace("\r", ""));

			// Each pair is a call and whether the help panel must then be shown: toggle shows,
			// toggle hides, show shows, hide hides.
			foreach ((string call, bool shown) in new[] { ("ToggleObject", true), ("ToggleObject", false), ("ShowGameObject", true), ("HideGameObject", false) })
			{
				Host.Execute("call HelpButton " + call);
				Assert.Equal(shown, Active("UI Root/HelpPanel"));
			}

			Host.Execute("key Escape");
			Assert.True(Active("UI Root/ExitPanel"));
			Host.Execute("call CloseApplication CloseExitPanel");
			Assert.False(Active("UI Root/ExitPanel"));
			// Execute returns false for CloseApp, and the last thing printed is quit.
			Assert.False(Host.Execute("call CloseApplication CloseApp"));
			Assert.EndsWith("quit", Printed.TrimEnd());
		}

		[Fact]
		public void PanelsSetTheOrientationFadeInTwoSecondsAndCycleTheSlides()
		{
			Host.Start("Panels");
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
			Host.Wait(1);
			// Halfway through the 2-second fade the alpha is about 0.5, and by 2.1 seconds it is
			// 0.
			Assert.Equal(0.5f, Host.Find("UI Root/FadePanel").GetComponent<TweenAlpha>().alpha, 1);
			Host.Wait(1.1f);
			Assert.Contains("FadePanel  [alpha=0]", Host.Show());

			string Slide(string step)
			{
				Host.Execute("call SlideShow " + step);
				return Host.Find("UI Root/SlideShow").GetComponent<UITexture>().mainTexture.name;
			}
			// The three slides wrap both ways: 1 back to 3, and 3 forward to 1.
			Assert.Equal("art:slide 2", Slide("NextImage"));
			Assert.Equal("art:slide 1", Slide("PreviousImage"));
			Assert.Equal("art:slide 3", Slide("PreviousImage"));
			Assert.Equal("art:slide 1", Slide("NextImage"));
		}

		[Fact]
		public void PanelsTurnTheModelByMouseDragAndTheCompassByTheGyro()
		{
			Host.Start("Panels");
			Host.Execute("mousedrag 10 0");
			// A 10-pixel drag gives a y angle of 210, which stays there over the next frames.
			Assert.Equal(210f, Host.Find("Model").transform.localEulerAngles.y, 2);
			Host.Execute("frames 3");
			Assert.Equal(210f, Host.Find("Model").transform.localEulerAngles.y, 2);
			Host.Execute("mousedrag 0 6");
			float rise = Host.Find("Model").transform.forward.y;
			Host.Execute("mousedrag 10 0");
			// A sideways drag after a vertical one must keep the model's tilt, so forward.y stays
			// within 3 decimals.
			Assert.Equal(rise, Host.Find("Model").transform.forward.y, 3);

			Host.Execute("gyro 0 0 0.3826834 0.9238795");
			Host.Wait(2);
			// After 2 seconds the compass has followed the gyro to 45 degrees about z.
			Assert.Equal(45f, Host.Find("CompassCamera").transform.localEulerAngles.z, 0);
		}

		[Fact]
		public void ObbComparisonSortsWordsIntoReadingOrder()
		{
			var half = new Vector2(20, 8);
			var words = new List<WordResult>
			{
				new WordResult("wall", new OrientedBoundingBox(new Vector2(10, 40), half)),
				new WordResult("paint", new OrientedBoundingBox(new Vector2(50, 12), half)),
				new WordResult("the", new OrientedBoundingBox(new Vector2(10, 10), half)),
			};
			words.Sort(new ObbComparison());
			// "the" and "paint" sort as one line by x, though their y differs by 2, and "wall"
			// comes after them on a lower line.
			Assert.Equal(new[] { "the", "paint", "wall" }, words.Select(w => w.Text));
			// Two words with the same box compare equal.
			Assert.Equal(0, new ObbComparison().Compare(words[0], new WordResult("the", words[0].Obb)));
		}

		[Fact]
		public void MiniJsonExtensionsReadAndWriteHashtablesAndArrayLists()
		{
			Hashtable table = "{\"name\":\"wall\",\"colours\":[\"red\",2]}".hashtableFromJson();
			// JSON numbers come back as double, so 2 reads as 2.0.
			Assert.Equal(new ArrayList { "red", 2.0 }, (ArrayList)table["colours"]);
			Assert.Equal("wall", table.toJson().hashtableFromJson()["name"]);
			// A JSON array is not a table, so hashtableFromJson gives null.
			Assert.Null("[1]".hashtableFromJson());
			Assert.Equal(2, "[1,{}]".arrayListFromJson().Count);
			Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());
		}
	}
}
