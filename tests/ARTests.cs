/*
 * Tests of the DorretecCloud scene. ARTest serves a target's details and its media. Each test then
 * starts the scene, sends scan, track, tap and click commands through Host.Execute, and checks the
 * scene, the data folder and the printed log. Whatever a scan fetches must be served before that
 * scan, or before the Rescan when a test switches targets. Printed counts run over the whole test,
 * so the asserts expect running totals.
 */
using System.IO;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>A test in the AR scene, DorretecCloud: targets on the content server, scans and taps.</summary>
	public abstract class ARTest : HostTest
	{
		protected const string Media = "http://media.example/ar/";

		/// <summary>Serves TargetAdmin/NAME.txt; the details are JSON written with ' for ".</summary>
		protected void Target(string name, string details) =>
			Serve(ARScenes.TargetAdmin + name + ".txt", ("{'targetDetails':{'targetName':'" + name + "'," + details + "}}").Replace('\'', '"'));

		/// <summary>
		/// Runs the host until loaded holds, with 60 as the RunUntil limit; on failure the message
		/// names the target whose content never appeared.
		/// </summary>
		protected void Scan(string name, System.Func<bool> loaded)
		{
			Host.Execute("scan " + name);
			Assert.True(Host.RunUntil(loaded, 60), "content of " + name + " not shown");
		}

		/// <summary>
		/// The 0.6 wait lets the tap's effects land before the caller asserts on the log or the
		/// scene.
		/// </summary>
		protected void Tap(float x, float y)
		{
			Host.Execute("tap " + x + " " + y);
			Host.Wait(0.6f);
		}

		/// <summary>
		/// Escaping makes the dots, slashes and brackets in URLs match literally; matches are
		/// counted over everything printed so far, so the result only grows during a test.
		/// </summary>
		protected int Count(string text) => Regex.Matches(Printed, Regex.Escape(text)).Count;
	}

	/// <summary>A cloud scan fetches TargetAdmin/NAME.txt and shows its content by arType.</summary>
	public class ARTests : ARTest
	{
		/// <summary>
		/// Autoplay plays the saved video once on the scan and again on track found, giving 2;
		/// track lost turns its renderer off. A scan while content shows is ignored, and Rescan
		/// clears the content and brings back the hint. A second scan loads the video again while
		/// savedVideos still lists it once; once savedVideos is emptied, a third scan leaves it
		/// empty.
		/// </summary>
		[Fact]
		public void VideoTargetIsDownloadedSavedOncePlaysAndReplaysWhenFound()
		{
			Target("Clip", "'arType':'VIDEO','videoUrl':'" + Media + "clip.mp4','textureUrl':'" + Media + "clip.png','isAutoPlay':true,'enablePelviviaScript':true");
			Serve(Media + "clip.png", Application.BlankPng);
			Serve(Media + "clip.mp4", "video");
			Host.Start("DorretecCloud");
			// The video and its picture are saved and played from the data folder under the target
			// name with the URL's extension.
			Scan("Clip", () => Count("video: play " + Data("Clip.mp4")) == 1);
			Assert.True(File.Exists(Data("Clip.png")));

			Host.Execute("track found");
			Assert.Equal(2, Count("video: play " + Data("Clip.mp4")));
			Host.Execute("track lost");
			Assert.Contains("Video  [renderer off]", Host.Show());

			Host.Execute("scan Clip");
			Assert.Contains("scan: ignored", Printed);
			Host.Execute("click Rescan");
			Assert.Null(GameObject.Find("Video"));
			Assert.NotNull(GameObject.Find("UI Root/ScanHint"));
			Scan("Clip", () => Count("video: load") == 2);
			// Three frames give the save time before the file is read.
			Host.Frames(3);
			Assert.Single(Regex.Matches(File.ReadAllText(Data("savedVideos")), "clip.png"));
			File.WriteAllText(Data("savedVideos"), "{}");
			Host.Execute("click Rescan");
			Scan("Clip", () => Count("video: load") == 3);
			Host.Frames(3);
			Assert.Equal("{}", File.ReadAllText(Data("savedVideos")));
		}

		/// <summary>
		/// Taps do nothing until the target is tracked; then each tap toggles play and stop and
		/// swaps the button's texture. Traced: play, stop (1), play, then track lost stops it (2);
		/// switching to another target adds no further stop.
		/// </summary>
		[Fact]
		public void AudioTargetPlaysAndStopsOnTapsAndStopsWhenLost()
		{
			Target("Song", "'arType':'AUDIO','audioUrl':'" + Media + "song.mp3'");
			Serve(Media + "song.mp3", "mp3");
			Host.Start("DorretecCloud");
			Scan("Song", () => GameObject.Find("Audio") != null);
			Tap(240, 250);
			Assert.DoesNotContain("audio: play", Printed);
			Host.Execute("track found");
			Texture PlayButton() => Host.Find("PlayButton").GetComponent<Renderer>().material.mainTexture;

			Tap(240, 250);
			Assert.Contains("audio: play once file://" + Data("Song.mp3"), Printed);
			Assert.Equal("art:audio stop", PlayButton().name);
			Tap(240, 250);
			Assert.Equal(1, Count("audio: stop"));
			Assert.Equal("art:audio play", PlayButton().name);
			Tap(240, 250);
			Host.Execute("track lost");
			Assert.Equal(2, Count("audio: stop"));

			Target("Links", "'arType':'SOCIALLINKS','showFacebook':true,'facebookUrl':'http://fb.example/acme'");
			Host.Execute("click Rescan");
			Scan("Links", () => GameObject.Find("Facebook") != null);
			Host.Wait(1);
			Assert.Equal(2, Count("audio: stop"));
		}

		/// <summary>
		/// The bundle is fetched from bundleUrl plus .android.unity3d and saved under the target
		/// name, and the dll under dllFileName; the model takes its position and scale from the
		/// details. While tracked, tapping the model's place opens webUrl. saved3D lists the target
		/// once after two scans and stays empty after it is cleared.
		/// </summary>
		[Fact]
		public void ModelTargetIsPlacedFromTheFileOpensItsLinkAndIsSavedOnce()
		{
			Target("Car", "'arType':'3D','3dDetails':{'bundleUrl':'" + Media + "car','assetName':'CarModel','dllFileUrl':'" + Media + "car.dll','dllFileName':'CarScript','typeIndex':3,'webUrl':'http://example.com/car'," +
				"'position':{'x':100,'y':500,'z':0},'localScale':{'x':50,'y':50,'z':50},'rotation':{'w':1},'savedScale':{'x':1,'y':1,'z':1}}");
			Serve(Media + "car.android.unity3d", "CarModel\n");
			Serve(Media + "car.dll", "dll");
			Host.Start("DorretecCloud");
			Scan("Car", () => GameObject.Find("CarModel(Clone)") != null);
			Assert.True(File.Exists(Data("Car.android.unity3d")) && File.Exists(Data("CarScript.dll")));
			Transform model = Host.Find("CarModel(Clone)").transform;
			Assert.Equal(new Vector3(100, 500, 0), model.position);
			Assert.Equal(new Vector3(50, 50, 50), model.localScale);

			Host.Execute("track found");
			Tap(100, 500);
			Assert.Contains("open-url: http://example.com/car", Printed);

			Host.Execute("click Rescan");
			Assert.Null(GameObject.Find("CarModel(Clone)"));
			Scan("Car", () => GameObject.Find("CarModel(Clone)") != null);
			Host.Frames(3);
			Assert.Single(Regex.Matches(File.ReadAllText(Data("saved3D")), "\"targetName\":\"Car\""));
			File.WriteAllText(Data("saved3D"), "{}");
			Host.Execute("click Rescan");
			Scan("Car", () => GameObject.Find("CarModel(Clone)") != null);
			Host.Frames(3);
			Assert.Equal("{}", File.ReadAllText(Data("saved3D")));
		}

		/// <summary>
		/// showTwitter false hides the Twitter button even though its URL is given, and the custom
		/// button takes its texture from customIconUrl. Of the three taps exactly two open links,
		/// Facebook's before the custom one.
		/// </summary>
		[Fact]
		public void SocialLinksShowTheFlaggedButtonsWithTheCustomIconAndOpenTheirLinks()
		{
			Target("Links", "'arType':'SOCIALLINKS','showFacebook':true,'facebookUrl':'http://fb.example/acme','showTwitter':false,'twitterUrl':'http://tw.example/acme'," +
				"'showCustom':true,'customUrl':'http://acme.example/','customIconUrl':'" + Media + "icon.png'");
			Serve(Media + "icon.png", Application.BlankPng);
			Host.Start("DorretecCloud");
			Scan("Links", () => GameObject.Find("Custom") != null);
			Host.Execute("track found");
			string shown = Host.Show();
			Assert.Contains("Facebook", shown);
			Assert.DoesNotContain("Twitter", shown);
			Assert.Contains("Custom  [renderer texture=" + Media + "icon.png]", shown);
			Tap(40, 100);
			Tap(120, 100);
			Tap(440, 100);
			Assert.Contains("open-url: http://fb.example/acme\nopen-url: http://acme.example/", Printed.Replace("\r", ""));
			Assert.Equal(2, Count("open-url:"));
		}

		/// <summary>
		/// Scanning a name with no served details shows the metadata error, which HideButton
		/// closes. A served target whose audio is not served shows the download error, hides the
		/// progress bar and offers Rescan. Escape opens the close dialog and CloseDialog dismisses
		/// it; a second Escape followed by CloseApp makes Execute return false and prints quit.
		/// </summary>
		[Fact]
		public void LoadErrorsShowOnThePanelAndEscapeLeadsToClosingTheApp()
		{
			Target("Broken", "'arType':'AUDIO','audioUrl':'" + Media + "missing.mp3'");
			Host.Start("DorretecCloud");
			Scan("Nothing", () => Host.Show().Contains("[\"Error Loading Metadata\"]"));
			Host.Execute("click HideButton");
			Assert.Null(GameObject.Find("UI Root/ErrorDisplay/Panel"));
			Host.Execute("click Rescan");
			Scan("Broken", () => Host.Show().Contains("[\"Error Download Contents\"]"));
			Host.Frames(1);
			Assert.Null(GameObject.Find("UI Root/DownloadProgress"));
			Assert.NotNull(GameObject.Find("UI Root/RescanPanel/Rescan"));

			Host.Execute("key Escape");
			Host.Execute("click CloseDialog");
			Assert.Null(GameObject.Find("UI Root/CloseAppPanel"));
			Host.Execute("key Escape");
			Assert.False(Host.Execute("click CloseApp"));
			Assert.Contains("quit", Printed);
		}
	}
}
