/*
 * Tests of the colour and magazine menus. Buttons download a colour's twenty files or a magazine's
 * eighteen pages into the data folder before the colour scene or the page viewer opens. Downloads
 * go in order and stop at the first file not served; retry resumes from that file, and files
 * already on the device are not fetched again. The Disclaimer file decides whether the disclaimer
 * shows.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ColourTests : HostTest
	{
		const string WhiteUrl = "http://assets.example/server/videos/Bravalin/WhiteAR/";
		const string PlannerUrl = "http://content.example/videos/Brand/Magazines/ColorPlanner2011/";
		/// <summary>
		/// Order matters because the viewer wraps: Previous from SC0203 shows SCIFC01.
		/// </summary>
		static readonly string[] Pages = "SC0203 SC0405R1 SC0607 SC0809 SC1011 SC1213 SC1415 SC1617 SC1819 SC2021 SC2223 SC2425 SC2627 SC2829 SC3031 SC3233R1 SCCOVERFRBKR1 SCIFC01".Split(' ');

		/// <summary>
		/// Serves 4 colours times 5 parts, 20 files, leaving out the one named by except so that
		/// its download fails.
		/// </summary>
		void ServeWhite(string except = null)
		{
			for (int k = 1; k <= 4; k++)
				foreach (string part in new[] { "shade1", "shade2", "image1", "image2", "image3" })
					if ("white" + k + part + ".png" != except) Serve(WhiteUrl + "White" + k + "/white" + k + part + ".png", Application.BlankPng);
		}

		/// <summary>
		/// With approval written beforehand, the menu opens without the disclaimer.
		/// </summary>
		void Accepted() => File.WriteAllText(Data("Disclaimer"), "Approved");

		/// <summary>
		/// Name of the texture on the object's renderer, else on its UITexture, or empty when
		/// neither has one; a destroyed texture also counts as none.
		/// </summary>
		static string Shown(string path)
		{
			Texture t = GameObject.Find(path)?.renderer?.material.mainTexture ?? GameObject.Find(path)?.GetComponent<UITexture>()?.mainTexture;
			return t ? t.name : "";
		}

		/// <summary>
		/// The start stays on PreDownload for at least 1.9 and shows the disclaimer within 0.5
		/// more. The existing white1shade1.png keeps its content, and progress is already at 2 of
		/// 20 right after the click; WhiteScene opens once all files are in.
		/// </summary>
		[Fact]
		public void AfterTheDisclaimerAColourButtonDownloadsItsFilesAndOpensItsSceneWhereSwatchesSwapThePhoto()
		{
			ServeWhite();
			File.WriteAllText(Data("white1shade1.png"), "kept");
			Host.Start(null);
			Host.Wait(1.9f);
			Assert.Equal("PreDownload", Engine.CurrentScene);
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/Disclaimer") != null, 0.5f));
			Assert.Null(GameObject.Find("UI Root/Menu"));

			Host.Execute("click AcceptButton");
			Assert.True(File.Exists(Data("Disclaimer")));
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/Menu/MainMenu") != null, 3));
			Assert.Null(GameObject.Find("UI Root/Disclaimer"));

			Host.Execute("click ARButton");
			Host.Execute("click SelectorButton");
			Host.Execute("click WhiteButton");
			Assert.Contains("(2/20)", Host.Find("Progress").GetComponent<UILabel>().text);
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "WhiteScene", 5));
			Assert.Equal("kept", File.ReadAllText(Data("white1shade1.png")));
			Assert.True(File.Exists(Data("white4image3.png")));

			Assert.True(Host.RunUntil(() => Shown("Room").EndsWith("/white1image1.png"), 60));
			// A swatch swaps the photo once that photo has loaded: tap until it shows.
			bool TapShows(float x, float y, string photo) =>
				Host.RunUntil(() => { Host.Tap(x, y); Host.Wait(0.6f); return Shown("Room").EndsWith(photo); }, 60);
			Assert.True(TapShows(700, 320, "/white1image2.png"));
			Assert.True(TapShows(700, 160, "/white1image3.png"));

			Host.Execute("click BackButton");
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/Menu/ColourSelection") != null, 1));
			Assert.Null(GameObject.Find("UI Root/Menu/MainMenu"));
		}

		/// <summary>
		/// With white3image1 unserved the download stops there: white2image3 is saved, white3image2
		/// is not, and the scene stays on MainMenu. Serving the file and retrying hides the alert
		/// and finishes into WhiteScene.
		/// </summary>
		[Fact]
		public void AFailedColourFileShowsTheAlertAndRetryResumesFromIt()
		{
			ServeWhite(except: "white3image1.png");
			Accepted();
			Host.Start("MainMenu");
			Host.Execute("click ARButton");
			Host.Execute("click SelectorButton");
			Host.Execute("click WhiteButton");
			Assert.True(Host.RunUntil(() => GameObject.Find("ColourAlert") != null, 5));
			Assert.True(File.Exists(Data("white2image3.png")));
			Assert.False(File.Exists(Data("white3image2.png")));
			Assert.Equal("MainMenu", Engine.CurrentScene);

			Serve(WhiteUrl + "White3/white3image1.png", Application.BlankPng);
			Host.Execute("click ColourRetryButton");
			Assert.Null(GameObject.Find("ColourAlert"));
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "WhiteScene", 5));
		}

		/// <summary>
		/// Rejecting the disclaimer quits. After approval, Escape opens exactly one exit panel
		/// chosen by the menu state: the app's, the selector's, or the download's while a download
		/// alert is up. That panel's CancelButton closes it.
		/// </summary>
		[Fact]
		public void EscapeOpensTheExitPanelOfTheMenuStateCancelClosesItAndRejectingTheDisclaimerQuits()
		{
			Host.Start("MainMenu");
			Host.Execute("click RejectButton");
			Assert.True(Engine.QuitRequested);

			Accepted();
			Host.Start("MainMenu");
			void EscapeThenCancel(string panel)
			{
				Host.Execute("key Escape");
				// GameObject.Find gives null for a missing panel, and Unity's object-to-bool
				// conversion keeps only the panels present.
				Assert.Equal(new[] { panel }, new[] { "ExitApp", "ExitSelector", "ExitDownload" }.Where(p => GameObject.Find("UI Root/" + p)));
				Host.Execute("click UI Root/" + panel + "/CancelButton");
				Assert.Null(GameObject.Find("UI Root/" + panel));
			}
			EscapeThenCancel("ExitApp");
			Host.Execute("click ARButton");
			Host.Execute("click SelectorButton");
			EscapeThenCancel("ExitSelector");
			Host.Execute("click BackButton");
			Host.Execute("click BackButton");
			Host.Execute("click GuideButton");
			Host.Execute("click Magazine2Button");
			Assert.True(Host.RunUntil(() => GameObject.Find("MagazineAlert") != null, 3));
			EscapeThenCancel("ExitDownload");
		}

		/// <summary>
		/// With SC1011 unserved the download stops with SC1213 still absent, in portrait. Retry
		/// fetches the rest and opens the planner in landscape.
		/// </summary>
		[Fact]
		public void AMagazineDownloadsItsPagesOnceWithRetryThenPagesWrapBothWays()
		{
			foreach (string page in Pages.Where(p => p != "SC1011")) Serve(PlannerUrl + page + ".png", Application.BlankPng);
			Accepted();
			Host.Start("MainMenu");
			Host.Execute("click GuideButton");
			Host.Execute("click Magazine1Button");
			Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
			Assert.Contains("1/18", Host.Find("DownloadNotification").GetComponent<UILabel>().text);
			Assert.True(Host.RunUntil(() => GameObject.Find("MagazineAlert") != null, 5));
			Assert.False(File.Exists(Data("SC1213.png")));

			Serve(PlannerUrl + "SC1011.png", Application.BlankPng);
			Host.Execute("click MagazineRetryButton");
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/Menu/ColourPlanner") != null, 5));
			Host.Frames(1); // the panel's SlideShowHelperBravalin starts on its first frame
			Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
			Assert.All(Pages, p => Assert.True(File.Exists(Data(p + ".png"))));

			foreach (var (button, page) in new[] { ("Previous", "SCIFC01"), ("Next", "SC0203"), ("Next", "SC0405R1") })
			{
				Host.Execute("click " + button + "Button");
				Assert.True(Host.RunUntil(() => Shown("Page").EndsWith("/" + page + ".png"), 60), page);
			}
			// A second tap before the first page has loaded; the page turned from is let go.
			Texture turned = Host.Find("Page").GetComponent<UITexture>().mainTexture;
			// SendMessage turns the page directly, so the click right after it arrives before the
			// first page has loaded.
			Host.Find("NextButton").SendMessage("OnClick");
			Host.Execute("click NextButton");
			Assert.True(Host.RunUntil(() => Shown("Page").EndsWith("/SC0809.png"), 60));
			Assert.DoesNotContain("exception", Printed);
			// Unity's bool check gives false for a destroyed object, so this asserts that the
			// texture turned from was destroyed.
			Assert.False(turned);

			// With the served content gone, reopening the magazine still shows the planner and no
			// alert, because every page is already on the device.
			Directory.Delete(ContentRoot, true);
			Host.Execute("click BackButton");
			Host.Execute("click Magazine1Button");
			Host.Frames(1);
			Assert.NotNull(GameObject.Find("UI Root/Menu/ColourPlanner"));
			Assert.Null(GameObject.Find("MagazineAlert"));
		}
	}
}
