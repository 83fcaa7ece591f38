/*
 * Tests of an AllInOne target. The constructor serves a page with one entry of each kind and
 * starts DorretecCloud afresh for every test. Each test then scans the page and checks the
 * overlays built under All_in_one, the files cached in the data folder, and what taps and tracking
 * do.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>An AllInOne target: one overlay per entry under All_in_one, pictures cached by version, taps and a slide show.</summary>
	public class AllInOneTests : ARTest
	{
		/// <summary>
		/// Scale and identity rotation shared by the four single entries; the slide show sets its
		/// own.
		/// </summary>
		const string Place = "'localScale':{'x':100,'y':100,'z':1},'rotation':{'w':1}";

		public AllInOneTests()
		{
			Target("Page", "'arType':'AllInOne'," +
				"'videosAR':[{'videoName':'My Clip','version':1,'saveImgToDevice':true,'videoUrl':'" + Media + "clip.mp4','videoImage':'" + Media + "clip.png','position':{'x':120,'y':600}," + Place + "}]," +
				"'backgroundImage':[{'name':'Back Picture','version':2,'saveToDevice':true,'imageUrl':'" + Media + "back.png','position':{'x':360,'y':600}," + Place + "}]," +
				"'webLink':[{'name':'Shop','version':1,'saveToDevice':true,'webUrl':'http://shop.example/','imageUrl':'" + Media + "shop.png','position':{'x':120,'y':400}," + Place + "}]," +
				"'audioAR':[{'audioName':'Tune','version':1,'saveToDevice':true,'audioUrl':'" + Media + "tune.mp3','imageUrl':'" + Media + "tune.png','position':{'x':360,'y':400}," + Place + "}]," +
				"'slideShowAR':[{'interval':5,'saveToDevice':true,'position':{'x':240,'y':200},'localScale':{'x':200,'y':100,'z':1},'rotation':{'w':1},'slides':[" +
				"{'id':'s1','version':1,'imageUrl':'" + Media + "s1.png'},{'id':'s2','version':1,'imageUrl':'" + Media + "s2.png'},{'id':'s3','version':1,'imageUrl':'" + Media + "s3.png'}]}]");
			foreach (string png in new[] { "clip", "back", "shop", "tune", "s1", "s2", "s3" }) Serve(Media + png + ".png", Application.BlankPng);
			Serve(Media + "tune.mp3", "mp3");
			Serve(Media + "clip.mp4", "video");
			Host.Start("DorretecCloud");
		}

		Transform AllInOne => Host.Find("All_in_one").transform;

		/// <summary>
		/// The appearance of Play is taken as the sign that the page's overlays have been built.
		/// </summary>
		void ScanPage() => Scan("Page", () => GameObject.Find("Play") != null);

		/// <summary>
		/// Cached files are named by the entry's name without spaces plus its version, so My Clip
		/// at version 1 becomes MyClip1.png and slide s1 becomes s11.png. The stale
		/// BackPicture1.png is deleted because the entry is now at version 2. The first scan
		/// textures from the URL, and after Rescan the picture comes from the cached file.
		/// </summary>
		[Fact]
		public void EachEntryGetsAPlacedOverlayWithItsPictureCachedByVersionUntilRescan()
		{
			File.WriteAllBytes(Data("BackPicture1.png"), Application.BlankPng);
			ScanPage();
			Host.Frames(1);
			Assert.Equal(new[] { "VideoAR(Clone)", "BackgroundImage(Clone)", "WebLink(Clone)", "AudioAR(Clone)", "SlideShowAR(Clone)" },
				AllInOne.Cast<Transform>().Select(t => t.name));
			Transform picture = AllInOne.Find("BackgroundImage(Clone)");
			Assert.Equal(new Vector3(360, 600, 0), picture.localPosition);
			Assert.Equal(new Vector3(100, 100, 1), picture.localScale);
			Assert.Equal(Media + "back.png", picture.GetComponent<Renderer>().material.mainTexture.name);
			Assert.False(File.Exists(Data("BackPicture1.png")));
			foreach (string file in new[] { "MyClip1.png", "BackPicture2.png", "Shop1.png", "Tune1.png", "Tune1.mp3", "s11.png" })
				Assert.True(File.Exists(Data(file)), file);

			Host.Execute("click Rescan");
			Assert.Equal(0, AllInOne.childCount);
			ScanPage();
			Host.Frames(1);
			Assert.Equal("file://" + Data("BackPicture2.png"), AllInOne.Find("BackgroundImage(Clone)").GetComponent<Renderer>().material.mainTexture.name);
		}

		/// <summary>
		/// Tapping the audio toggles it: play, stop, play. Tapping the video then stops the audio,
		/// giving 2 stops, and plays the URL fullscreen. With clip.mp4 removed from the served
		/// content a tap plays nothing, so the fullscreen count reaches 2 only once the file is
		/// served again.
		/// </summary>
		[Fact]
		public void TapsPlayAndStopTheAudioPlayTheVideoAndOpenTheLink()
		{
			ScanPage();
			Host.Execute("track found");
			Tap(360, 400);
			Assert.Contains("audio: play " + Media + "tune.mp3", Printed);
			Tap(360, 400);
			Assert.Equal(1, Count("audio: stop"));
			Tap(360, 400);
			Tap(120, 600);
			Assert.Equal(2, Count("audio: stop"));
			Assert.Contains("video: play " + Media + "clip.mp4 fullscreen", Printed);
			File.Delete(Path.Combine(ContentRoot, "media.example", "ar", "clip.mp4"));
			Tap(120, 600);
			Serve(Media + "clip.mp4", "video");
			Tap(120, 600);
			Assert.Equal(2, Count("video: play " + Media + "clip.mp4 fullscreen"));
			Tap(120, 400);
			Assert.Contains("open-url: http://shop.example/", Printed);
		}

		/// <summary>
		/// With interval 5 the index stays at 0 while untracked. Once tracked, only s1 shows and
		/// the index reaches 1 within 5.5. Slide s3 is fetched only after that, when it becomes the
		/// next slide. Taps right of the show's centre at x 240 go forward, taps left go back, and
		/// track lost freezes the index.
		/// </summary>
		[Fact]
		public void SlideShowAdvancesOnlyWhileTrackedPagesOnTapsAndFetchesASlideWhenItComesNext()
		{
			ScanPage();
			SlideShowAR show = Host.Find("SlideShowAR(Clone)").GetComponent<SlideShowAR>();
			Assert.False(File.Exists(Data("s31.png")));
			Host.Wait(6);
			Assert.Equal(0, show.currentIndex);

			Host.Execute("track found");
			Assert.Equal(new[] { true, false, false }, new[] { "s1", "s2", "s3" }.Select(s => Host.Find(s).renderer.enabled));
			Assert.True(Host.RunUntil(() => show.currentIndex == 1, 5.5f));
			Assert.True(Host.RunUntil(() => File.Exists(Data("s31.png")), 2));
			Tap(320, 200);
			Assert.Equal(2, show.currentIndex);
			Tap(160, 200);
			Assert.Equal(1, show.currentIndex);

			Host.Execute("track lost");
			Host.Wait(6);
			Assert.Equal(1, show.currentIndex);
		}
	}
}
