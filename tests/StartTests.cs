/*
 * Checks the startup path: the splash scene downloads the admin record, applies the saved splash
 * image and opens the AR scene. When the record cannot be fetched it shows an error panel, and
 * TryAgain retries once the record is served.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests : HostTest
	{
		/// <summary>
		/// The served admin record; the version "3" and catalogue URL are what the splash test
		/// reads back.
		/// </summary>
		const string Admin = "{\"adminDetails\":{\"version\":\"3\",\"getClientCatalogueUrl\":\"http://ar-content.example/cat.txt\",\"defaultTargetUrl\":\"http://ar-content.example/targets/\",\"isHepViewed\":false}}";

		[Fact]
		public void SplashDownloadsAdminDetailsAppliesSavedThemeAndOpensTheARScene()
		{
			Serve(StartScenes.AdminUrl, Admin);
			// Saves splash details before starting, so the scene finds a saved client whose image
			// file is written next.
			SplashScreenFileOperation.getInstance().WriteDetailsToFile(false, "Acme", "key1", "secret1");
			File.WriteAllBytes(Data("splashscreen_Acme"), Application.BlankPng);

			Host.Start("Splash");
			Assert.True(Host.RunUntil(() => Printed.Contains("Version:- 3"), 5));
			var globals = GameObject.Find("GlobalVariableGameObject").GetComponent<GlobalVariableInterScene>();
			Assert.Equal("http://ar-content.example/cat.txt", globals.getClientCatalogueJSON());
			// The background uses the saved splash image.
			Assert.EndsWith("splashscreen_Acme", Host.Find("UI Root/Background").GetComponent<UITexture>().mainTexture.name);

			// The scene stays on the splash until between 2.5 and 3.1 seconds, then loads the AR
			// scene and keeps the globals object.
			Host.Wait(2.5f);
			Assert.Equal("Splash", Engine.CurrentScene);
			Host.Wait(0.6f);
			Assert.Equal("DorretecCloud", Engine.CurrentScene);
			Assert.NotNull(GameObject.Find("GlobalVariableGameObject"));
		}

		[Fact]
		public void SplashShowsTheErrorPanelWhenTheAdminFileIsMissingAndTryAgainRetries()
		{
			Host.Start("AdminDetails");
			// Without a served admin record, AdminDetails shows its error label.
			Assert.True(Host.RunUntil(() => Host.Show().Contains("[\"Error Loading Admin Details\"]"), 6));

			Host.Start("Splash");
			Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/ErrorPanel") != null, 5));

			Serve(StartScenes.AdminUrl, Admin);
			// Once the record is served, TryAgain must reach the AR scene.
			Host.Execute("call SplashScreenManager TryAgain");
			Assert.True(Host.RunUntil(() => Engine.CurrentScene == "DorretecCloud", 6));
		}
	}
}
