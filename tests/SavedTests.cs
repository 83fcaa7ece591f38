/*
 * These tests write saved-video and saved-model records as JSON into the data folder, start a
 * listing scene in the host, and drive it with clicks and method calls. Each test then checks what
 * the screen shows, what plays and what is left on disk. Video and Model each build one record
 * entry, Save wraps entries in a named array, and Put creates the media files that entries point
 * to. Rows counts a grid's children, which is how many rows the listing holds.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The saved videos and saved 3D models the AR scene wrote to persistentDataPath.</summary>
	public class SavedTests : HostTest
	{
		const string Site = "http://ar-content.example/";

		/// <summary>
		/// With downloaded false the scene is expected to use the URLs on Site; with true it is
		/// expected to use local files named after the entry, such as shoe.mp4 and shoe.png.
		/// </summary>
		static string Video(string name, bool downloaded, string ext = ".mp4") =>
			"{\"videoUrl\":\"" + Site + "v/" + name + ext + "\",\"textureUrl\":\"" + Site + "t/" + name + ".png\",\"isVideoDownloaded\":"
			+ (downloaded ? "true" : "false") + ",\"targetName\":\"" + name + "\",\"clientName\":\"Acme\"}";

		/// <summary>
		/// The position (5,6,0) and rotation here are what the card test reads back from the placed
		/// model. The savedScale becomes its localScale, so scale 2 gives (2,2,2).
		/// </summary>
		static string Model(string name, int scale) =>
			"{\"arType\":\"3D\",\"targetName\":\"" + name + "\",\"3dDetails\":{\"bundleUrl\":\"" + Site + "b/" + name + ".android.unity3d\",\"assetName\":\"" + name
			+ "\",\"imageUrl\":\"" + Site + "t/" + name + ".png\",\"position\":{\"x\":5,\"y\":6,\"z\":0},\"rotation\":{\"x\":0,\"y\":0.7071068,\"z\":0,\"w\":0.7071068},\"localScale\":{\"x\":1,\"y\":1,\"z\":1},"
			+ "\"savedScale\":{\"x\":" + scale + ",\"y\":" + scale + ",\"z\":" + scale + "}}}";

		/// <summary>
		/// Builds {"header":[entry,entry,...]}; with no entries this writes an empty array.
		/// </summary>
		void Save(string file, string header, params string[] entries) =>
			File.WriteAllText(Data(file), "{\"" + header + "\":[" + string.Join(",", entries) + "]}");

		void Put(params string[] files)
		{
			// A bundle file holds its name before the first dot, so "car.android.unity3d" holds
			// "car". Any other file holds "x", and tests only check that it exists.
			foreach (string f in files) File.WriteAllText(Data(f), f.EndsWith(".unity3d") ? f.Split('.')[0] : "x");
		}

		/// <summary>
		/// Throws if the grid path is not found.
		/// </summary>
		int Rows(string grid) => Host.Find(grid).transform.childCount;

		[Fact]
		public void SavedVideosShowThumbnailsPlayOnClickAndDoneDeletesTheCheckedRowsWithTheirFiles()
		{
			// Three cases in one list: shoe is downloaded as .mp4, hat is not downloaded, and cap
			// is downloaded as .m4v.
			Save("savedVideos", "savedVideosDetails", Video("shoe", true), Video("hat", false, ".m4v"), Video("cap", true, ".m4v"));
			// Only the downloaded entries get local files; hat has none and must be fetched from
			// the served URLs.
			Put("shoe.mp4", "shoe.png", "cap.m4v", "cap.png");
			Serve(Site + "t/hat.png", Application.BlankPng);
			Serve(Site + "v/hat.m4v", "video");
			Host.Start("SavedVideos");
			// Hat's thumbnail comes over the network, so the test waits up to 5 game seconds
			// before checking the screen.
			Assert.True(Host.RunUntil(() => Host.Show().Contains("texture=" + Site + "t/hat.png"), 5));
			string screen = Host.Show();
			Assert.Contains("texture=file://" + Data("shoe.png"), screen);
			Assert.DoesNotContain("No saved videos", screen);

			// Rows are picked by position with #n in list order, so #1 is shoe and #2 is hat.
			Host.Execute("click UI Root/Grid/SavedVideo#1/VideoImage");
			Host.Execute("click UI Root/Grid/SavedVideo#2/VideoImage");
			// Shoe plays from its local path and hat from its remote URL, both fullscreen.
			Assert.Contains("video: play " + Data("shoe.mp4") + " fullscreen", Printed);
			Assert.Contains("video: play " + Site + "v/hat.m4v fullscreen", Printed);

			// In delete mode the toggle's label reads Cancel, and after Done it reads Delete
			// again.
			Host.Execute("call ToggleVideoDeleteMode ClickedDelete");
			Host.Execute("click UI Root/Grid/SavedVideo#1/CheckBox");
			// Ticks shoe and cap and leaves hat, so the undownloaded entry is the one expected to
			// survive.
			Host.Execute("click UI Root/Grid/SavedVideo#3/CheckBox");
			Assert.Contains("[\"Cancel\"]", Host.Show());
			Host.Execute("call ToggleVideoDeleteMode ClickedDone");
			ToggleVideoDeleteMode.getInstance().ClickedDone();
			Assert.Equal(1, Rows("UI Root/Grid"));
			Assert.Contains("[\"Delete\"]", Host.Show());
			// Deleting a row must also remove its video and thumbnail files.
			Assert.False(File.Exists(Data("shoe.mp4")) || File.Exists(Data("shoe.png")) || File.Exists(Data("cap.m4v")) || File.Exists(Data("cap.png")));
			// The saved record is rewritten with only the unticked entry.
			string left = File.ReadAllText(Data("savedVideos"));
			Assert.Contains("\"targetName\":\"hat\"", left);
			Assert.DoesNotContain("shoe", left);
		}

		[Fact]
		public void DeletingTheLastVideoDeletesTheFileAndThenTheNoVideoTextShows()
		{
			// A single undownloaded entry needs no local files.
			Save("savedVideos", "savedVideosDetails", Video("shoe", false));
			Host.Start("SavedVideos");
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/Grid/SavedVideo") != null, 5));
			Host.Execute("call ToggleVideoDeleteMode ClickedDelete");
			Host.Execute("click UI Root/Grid/SavedVideo/CheckBox");
			Host.Execute("call ToggleVideoDeleteMode ClickedDone");
			// Deleting the last entry removes the record file itself rather than leaving an empty
			// array.
			Assert.False(File.Exists(Data("savedVideos")));

			// Reloading with no record file must show the empty-list text.
			Host.Execute("load SavedVideos");
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/NoVideoText") != null, 5));
		}

		[Fact]
		public void OpenedAgainInOneRunTheListsDeleteOnlyTheRowsTickedInThatListing()
		{
			Save("savedVideos", "savedVideosDetails", Video("shoe", false), Video("hat", false));
			Save("saved3D", "saved3DDetails", Model("car", 1), Model("boat", 1));
			// Runs the same steps for both listings, with grid and toggle names picked per scene.
			foreach (string scene in new[] { "SavedVideos", "Saved3D" })
			{
				string grid = scene == "SavedVideos" ? "UI Root/Grid/SavedVideo" : "UI Root/ListPanel/Grid/Saved3DCard";
				string toggle = scene == "SavedVideos" ? "ToggleVideoDeleteMode" : "Toggle3DDeleteMode";
				Host.Start(scene);
				// Entering and leaving delete mode before rows exist, with nothing ticked, must
				// not delete anything later.
				Host.Execute("call " + toggle + " ClickedDelete");
				Host.Execute("call " + toggle + " ClickedDone");
				Assert.True(Host.RunUntil(() => GameObject.Find(grid) != null, 5));
				Host.Execute("call " + toggle + " ClickedDelete");
				// Ticks row #1 (shoe, or car for models) in this listing only.
				Host.Execute("click " + grid + "#1/CheckBox");
				Host.Execute("call " + toggle + " ClickedDone");
				// After the reload a fresh Delete then Done with no ticks must delete nothing, so
				// the earlier tick may not carry over.
				Host.Execute("load " + scene);
				Assert.True(Host.RunUntil(() => GameObject.Find(grid) != null, 5));
				Host.Execute("call " + toggle + " ClickedDelete");
				Host.Execute("call " + toggle + " ClickedDone");
				// Trims the last path part to count the grid's rows, e.g. "UI
				// Root/Grid/SavedVideo" gives "UI Root/Grid".
				Assert.Equal(1, Rows(grid.Substring(0, grid.LastIndexOf('/'))));
			}
			// Row #1 was the first entry, so hat and boat are the ones left.
			Assert.Contains("hat", File.ReadAllText(Data("savedVideos")));
			Assert.Contains("boat", File.ReadAllText(Data("saved3D")));
		}

		[Fact]
		public void SavingAddsTheEntryToItsRecordAndLeavesARecordItCannotReadAsItIs()
		{
			// Adds one video and one model through the file-operation singletons, then runs two
			// frames so their writes are on disk before reading.
			void SaveHatAndBoat()
			{
				SavedVideosFileOperation.getInstance().WriteVideosToFile(Site + "v/hat.mp4", Site + "t/hat.png", false, "hat", "Acme");
				Saved3DFileOperation.getInstance().Write3DToFile("3D", "boat", Site + "b/boat", "boat", "", "", new string[0], 1, Site + "t/boat.png", "", "", Vector3.zero, Vector3.one, Quaternion.identity, Vector3.one);
				Host.Frames(2);
			}
			Save("savedVideos", "savedVideosDetails", Video("shoe", false));
			Save("saved3D", "saved3DDetails", Model("car", 1));
			Host.Start("Saved3D");
			SaveHatAndBoat();
			string videos = File.ReadAllText(Data("savedVideos")), models = File.ReadAllText(Data("saved3D"));
			// The record text is passed as the message, so a failure shows both files.
			Assert.True(videos.Contains("shoe") && videos.Contains("hat") && models.Contains("car") && models.Contains("boat"), videos + models);

			// One record is cut off mid-array; in the other the header holds an object instead of
			// an array.
			string cutVideos = "{\"savedVideosDetails\":[" + Video("shoe", false), unlistedModel = "{\"saved3DDetails\":" + Model("car", 1) + "}";
			File.WriteAllText(Data("savedVideos"), cutVideos);
			File.WriteAllText(Data("saved3D"), unlistedModel);
			SaveHatAndBoat();
			// A record that cannot be read is left byte for byte as it was, and no exception is
			// printed.
			Assert.Equal(cutVideos, File.ReadAllText(Data("savedVideos")));
			Assert.Equal(unlistedModel, File.ReadAllText(Data("saved3D")));
			Assert.DoesNotContain("exception:", Printed);
		}

		[Fact]
		public void Saved3DCardLoadsItsModelIntoTheViewPanelADragTurnsItAndBackReturns()
		{
			Save("saved3D", "saved3DDetails", Model("car", 2), Model("boat", 1));
			// Only car has a local bundle, and card #1 is car.
			Put("car.android.unity3d");
			Host.Start("Saved3D");
			// Waits until boat's label is shown, so both cards are listed.
			Assert.True(Host.RunUntil(() => Host.Show().Contains("[\"boat\"]"), 4));
			Host.Execute("click UI Root/ListPanel/Grid/Saved3DCard#1");
			Assert.True(Host.RunUntil(() => GameObject.Find("car(Clone)") != null, 2));
			Transform model = Host.Find("car(Clone)").transform;
			// Scale (2,2,2) comes from savedScale 2, and position from the record.
			Assert.Equal(new Vector3(2, 2, 2), model.localScale);
			Assert.Equal(new Vector3(5, 6, 0), model.position);
			Assert.Equal(90f, model.rotation.eulerAngles.y, 2);
			// Opening a model hides the list panel and shows the view panel's Back button.
			Assert.Null(GameObject.Find("UI Root/ListPanel"));
			Assert.NotNull(GameObject.Find("UI Root/ViewPanel/Back"));

			Vector3 before = model.rotation.eulerAngles;
			// A horizontal drag of 200 pixels must change the model's rotation.
			Host.Execute("drag 100 100 300 100");
			Assert.NotEqual(before, model.rotation.eulerAngles);

			Host.Execute("call ShowHide3DViewPanel OnBackBtnClick");
			// Back destroys the placed model and brings back the list.
			Assert.Null(GameObject.Find("car(Clone)"));
			Assert.NotNull(GameObject.Find("UI Root/ListPanel/Grid"));
		}

		[Fact]
		public void InSaved3DDeleteModeACardClickLoadsNothingAndDoneDeletesTheCheckedModelWithItsFiles()
		{
			Save("saved3D", "saved3DDetails", Model("car", 2), Model("boat", 1));
			Put("car.android.unity3d", "car.png", "boat.android.unity3d", "boat.png");
			Host.Start("Saved3D");
			Assert.True(Host.RunUntil(() => Host.Show().Contains("[\"boat\"]"), 4));
			Host.Execute("call Toggle3DDeleteMode ClickedDelete");
			// In delete mode a card click must not open the view panel.
			Host.Execute("click UI Root/ListPanel/Grid/Saved3DCard#1");
			Assert.NotNull(GameObject.Find("UI Root/ListPanel"));

			// Ticks boat (#2) only, so car's bundle must still exist afterwards.
			Host.Execute("click UI Root/ListPanel/Grid/Saved3DCard#2/CheckBox");
			Host.Execute("call Toggle3DDeleteMode ClickedDone");
			Toggle3DDeleteMode.getInstance().ClickedDone();
			Assert.Equal(1, Rows("UI Root/ListPanel/Grid"));
			Assert.False(File.Exists(Data("boat.android.unity3d")) || File.Exists(Data("boat.png")));
			Assert.True(File.Exists(Data("car.android.unity3d")));
			string left = File.ReadAllText(Data("saved3D"));
			Assert.Contains("\"targetName\":\"car\"", left);
			Assert.DoesNotContain("boat", left);
		}
	}
}
