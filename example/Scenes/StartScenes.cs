// Scenes of the start-up job: Splash (SplashScreenManager) and AdminDetails (GetAdministratorDetails).
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the two start-up scenes.
	/// </summary>
	public static class StartScenes
	{
		/// <summary>
		/// Given to SplashScreenManager as applicationAdminDetails.
		/// </summary>
		public const string AdminUrl = "http://admin-server.example/server/Showcase/ApplicationAdmin/ApplicationAdmin.txt";

		[Scene("Splash")]
		static void Splash()
		{
			// Splash keeps the GlobalVariables object for SplashScreenManager; AdminDetails calls
			// the same method and discards the result.
			GameObject globals = Kit.GlobalVariables();
			Kit.MainCamera();
			GameObject ui = Kit.Obj("UI Root");
			UITexture background = Kit.Picture(ui, "Background");
			GameObject errorPanel = Kit.Obj("ErrorPanel", ui, false);
			Kit.Label(errorPanel, "Message", "Could not reach the server. Try again.");
			// TryAgainButton has no script in this builder; the panel around it goes to
			// SplashScreenManager as ErrorPanel.
			Kit.Obj("TryAgainButton", errorPanel);
			Kit.ErrorDisplay(ui);
			Kit.Obj("SplashScreenManager").Add<SplashScreenManager>(s =>
			{
				s.applicationAdminDetails = AdminUrl;
				s.GlobalVariableGameObject = globals;
				s.ErrorPanel = errorPanel;
				s.backgroundTexture = background;
				s.PortraitTextureAndroid = Kit.Art("splash");
			});
		}

		[Scene("AdminDetails")]
		static void AdminDetails()
		{
			Kit.GlobalVariables();
			Kit.MainCamera();
			Kit.ErrorDisplay(Kit.Obj("UI Root"));
			// GetAdministratorDetails gets only a portrait image and a landscape image.
			Kit.Obj("GetAdministratorDetails").Add<GetAdministratorDetails>(g =>
			{
				g.PortraitTextureAndroid = Kit.Art("admin portrait");
				g.LandscapeTextureAndroid = Kit.Art("admin landscape");
			});
		}
	}
}
