/*
 * Tests of the client catalogue. The admin details served at StartScenes.AdminUrl point to a
 * served catalogue, and the host runs from AdminDetails into ScrollView. The tests check which
 * clients are listed, which logos are cached, and what tapping an entry writes to splashScreen and
 * hands to GlobalVariableInterScene before the AR scene opens.
 */
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CatalogueTests : HostTest
	{
		const string Cat = "http://ar-content.example/cat.txt", Site = "http://ar-content.example/";

		/// <summary>
		/// Every field is derived from id, so client 7 gets logo7.png, splash7.png, secret key s7
		/// and target folder t7/.
		/// </summary>
		static string Client(string id, string name, string key, bool theme, bool active) =>
			"{\"clientID\":\"" + id + "\",\"clientName\":\"" + name + "\",\"logoUrl\":\"" + Site + "logo" + id + ".png\",\"accessKey\":\"" + key
			+ "\",\"secreteKey\":\"s" + id + "\",\"targetFileLocation\":\"" + Site + "t" + id + "/\",\"enableMyTheme\":" + (theme ? "true" : "false")
			+ ",\"androidPortrait\":\"" + Site + "splash" + id + ".png\",\"isActive\":" + (active ? "true" : "false") + "}";

		// As the program gets there: AdminDetails hands the catalogue URL on and opens ScrollView.
		void OpenCatalogue(params string[] clients)
		{
			Serve(StartScenes.AdminUrl, "{\"adminDetails\":{\"version\":\"1\",\"getClientCatalogueUrl\":\"" + Cat + "\",\"defaultTargetUrl\":\"\"}}");
			Serve(Cat, "{\"clientCatalogue\":[" + string.Join(",", clients) + "]}");
			Host.Start("AdminDetails");
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "ScrollView", 10));
		}

		/// <summary>
		/// Reads a private instance field by reflection from the component on
		/// GlobalVariableGameObject; a field name that does not exist makes GetField return null
		/// and the call throw.
		/// </summary>
		static string Handed(string field) => (string)typeof(GlobalVariableInterScene).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(GameObject.Find("GlobalVariableGameObject").GetComponent<GlobalVariableInterScene>());

		/// <summary>
		/// The inactive client is not listed, and the spinner goes once the logos are in. Acme Co's
		/// logo is cached as AcmeCo7, replacing AcmeCo6, while the existing XPLOAR1 is shown from
		/// the device. Tapping the themed first entry writes it to splashScreen along with its
		/// splash file and hands on its keys, name and target folder.
		/// </summary>
		[Fact]
		public void CatalogueListsActiveClientsCachesLogosAndAThemedClientOpensTheARScene()
		{
			Serve(Site + "logo7.png", Application.BlankPng);
			Serve(Site + "splash7.png", Application.BlankPng);
			File.WriteAllBytes(Data("AcmeCo6"), Application.BlankPng);
			File.WriteAllBytes(Data("XPLOAR1"), Application.BlankPng);
			OpenCatalogue(Client("7", "Acme Co", "a7", true, true), Client("8", "Gone", "a8", false, false), Client("1", "Default", "a1", false, true));
			Assert.True(Host.RunUntil(() => Host.Show().Contains("XPLOAR") && !Host.Show().Contains("Loading..."), 6));
			string screen = Host.Show();
			Assert.Contains("[\"Acme Co\"]", screen);
			Assert.DoesNotContain("Gone", screen);
			Assert.DoesNotContain("art:spinner", screen);
			Assert.Contains("texture=file://" + Data("XPLOAR1"), screen);
			Assert.True(File.Exists(Data("AcmeCo7")));
			Assert.False(File.Exists(Data("AcmeCo6")));

			Host.Execute("click UI Root/Grid/ClientEntry#1");
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "DorretecCloud", 3));
			Assert.Contains("\"isDefault\":false,\"currentClientName\":\"Acme Co\",\"accessKey\":\"a7\"", File.ReadAllText(Data("splashScreen")));
			Assert.True(File.Exists(Data("splashscreen_Acme Co")));
			Assert.Equal(("a7", "s7", "Acme Co", Site + "t7/"), (Handed("accessKey"), Handed("secreteKey"), Handed("arHeaderText"), Handed("targetUrl")));

			// No active client, then no catalogue at all: the spinner goes, and a failed download says so.
			Serve(Cat, "{\"clientCatalogue\":[" + Client("8", "Gone", "a8", false, false) + "]}");
			// Reloading with only an inactive client still removes the spinner; once the catalogue
			// file is removed from the served content, the load fails and shows the error.
			Host.Execute("load ScrollView");
			Assert.True(Host.RunUntil(() => !Host.Show().Contains("art:spinner"), 5));
			File.Delete(Path.Combine(ContentRoot, "ar-content.example", "cat.txt"));
			Host.Execute("load ScrollView");
			Assert.True(Host.RunUntil(() => Host.Show().Contains("[\"Error Loading Catalogue\"]") && !Host.Show().Contains("art:spinner"), 5));
		}

		/// <summary>
		/// An entry with an empty accessKey shows the error and the scene stays put. The theme
		/// written beforehand is reset to default when an entry without a theme opens the AR scene.
		/// </summary>
		[Fact]
		public void AnEntryWithoutKeysShowsTheErrorAndStaysAndOneWithoutThemeClearsTheSavedTheme()
		{
			OpenCatalogue(Client("4", "NoKeys", "", false, true), Client("5", "Plain", "a5", false, true));
			SplashScreenFileOperation.getInstance().WriteDetailsToFile(false, "Acme", "k", "s");
			Assert.True(Host.RunUntil(() => Host.Show().Contains("Plain"), 5));
			Host.Frames(1);

			Host.Execute("click UI Root/Grid/ClientEntry#1");
			Host.Frames(5);
			Assert.Equal("ScrollView", Engine.CurrentScene);
			Assert.Contains("[\"Loading AR Error\"]", Host.Show());

			Host.Execute("click UI Root/Grid/ClientEntry#2");
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "DorretecCloud", 2));
			Assert.Contains("\"isDefault\":true,\"currentClientName\":\"\"", File.ReadAllText(Data("splashScreen")));
		}
	}
}
