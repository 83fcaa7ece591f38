/*
 * Sends each NGUI button click to an action chosen by the buttonName string set in the inspector.
 * Most branches fetch a component from objectHavingScript and call one method on it, so that
 * object must carry the component the chosen name expects; otherwise GetComponent returns null and
 * the call throws. Other branches load scenes by name, set the screen orientation, open a web page
 * or quit directly. The coroutines delay scene loads, and the two branches that return from AR
 * record a scene number in a singleton before loading the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CommonButtonClickHandler : MonoBehaviour
{
	static  Dictionary<string,int> ba;
	/// <summary>
	/// This is compared by exact, case-sensitive equality. Names that differ only in case, such as
	/// CloseApp and closeApp or ShowCloseDialog and showCloseDialog, select different branches that
	/// act on different components.
	/// </summary>
	public string buttonName;
	/// <summary>
	/// For most branches this object must hold the component the branch looks up. For
	/// showCloseDialog, and in LoadColorLevel, the object itself is activated instead.
	/// </summary>
	public GameObject objectHavingScript;

	
	void Start () {
       
	}
	
	/// <summary>
	/// The names are tested in order and the first match wins. An unmatched name does nothing.
	/// </summary>
	void OnClick () {
		if(buttonName=="Rescan")
		{
			ResetCloudScan scan= objectHavingScript.GetComponent<ResetCloudScan>();
			scan.RescanTarget();
		}
		else if(buttonName=="CloseDialog")
		{
			ContentManager manager= objectHavingScript.GetComponent<ContentManager>();
			manager.CloseDialog();
		}
		else if(buttonName=="CloseApp")
		{
			ContentManager manager= objectHavingScript.GetComponent<ContentManager>();
			manager.CloseApp();
		}
		else if(buttonName=="ShowCloseDialog")
		{
			ContentManager manager= objectHavingScript.GetComponent<ContentManager>();
			manager.ShowCloseDialog();
		}

		else if(buttonName=="AutoFocus")
		{
			CloudRecoMainMenu menu= objectHavingScript.GetComponent<CloudRecoMainMenu>();
			menu.TriggerFocusOnce();
		}
		else if(buttonName=="TorchToggle")
		{
			CloudRecoMainMenu menu= objectHavingScript.GetComponent<CloudRecoMainMenu>();
			menu.ToggleTorch();
		}
		else if(buttonName=="ShowHelpPanel")
		{
			ShowHidePanel panel= objectHavingScript.GetComponent<ShowHidePanel>();
			panel.ShowGameObject();
		}
		else if(buttonName=="HideHelpPanel")
		{
			ShowHidePanel panel= objectHavingScript.GetComponent<ShowHidePanel>();
			panel.HideGameObject();
		}
		else if(buttonName=="ToggleHelpPanel")
		{
			ShowHidePanel panel= objectHavingScript.GetComponent<ShowHidePanel>();
			panel.ToggleObject();
		}
		else if(buttonName=="cancelExitPanel")
		{
			CloseApplication panel= objectHavingScript.GetComponent<CloseApplication>();
			panel.CloseExitPanel();
		}
		else if(buttonName=="closeApp")
		{
			CloseBravalinApp panel= objectHavingScript.GetComponent<CloseBravalinApp>();
			panel.CloseApp();
		}
		else if(buttonName=="cancelExitMainMenu")
		{
			CloseBravalinApp panel= objectHavingScript.GetComponent<CloseBravalinApp>();
			panel.CloseExitPanel();
		}
		else if(buttonName=="retryPreDownload")
		{
			// These scene loads go by name, so the named scene must be included in the build.
			Application.LoadLevel("PreDownload");
		}
		else if(buttonName=="closeAppPredDownload")
		{
			Application.Quit();
		}
		else if(buttonName=="loadMainMenu")
		{
			// The orientation is set before the load so the main menu starts in landscape.
			Screen.orientation = ScreenOrientation.Landscape;
			Application.LoadLevel("MainMenu");
		}
		else if(buttonName=="loadColorSelection")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openColorSelector();
		}
		else if(buttonName=="loadWhiteScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			// The colour buttons map to StartDownload indices 1 for white through 8 for red, in
			// the order the branches are listed here.
			panel.StartDownload(1);
		}
		else if(buttonName=="loadVioletScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(2);
		}
		else if(buttonName=="loadIndigoScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(3);
		}
		else if(buttonName=="loadBlueScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(4);
		}
		else if(buttonName=="loadGreenScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(5);
		}
		else if(buttonName=="loadYellowScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(6);
		}
		else if(buttonName=="loadOrangeScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(7);
		}
		else if(buttonName=="loadRedScene")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.StartDownload(8);
		}
		else if(buttonName=="hideColorErrorBox")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.SetAlertActive(false);
		}
		else if(buttonName=="retryColorDownload")
		{
			FetchBravalinImages panel= objectHavingScript.GetComponent<FetchBravalinImages>();
			panel.RetryDownload();
		}
		else if(buttonName=="showCloseDialog")
		{
			// Unlike the branches around it, this one activates objectHavingScript itself rather
			// than calling a component on it.
			NGUITools.SetActive(objectHavingScript, true);
		}
		else if(buttonName=="acceptDisclaimer")
		{
			CheckDisclaimer panel= objectHavingScript.GetComponent<CheckDisclaimer>();
			panel.AcceptDisclaimer();
		}
		else if(buttonName=="rejectDisclaimer")
		{
			CheckDisclaimer panel= objectHavingScript.GetComponent<CheckDisclaimer>();
			panel.RejectDisclaimer();
		}
		else if(buttonName=="openAboutUs")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openAboutUs();
		}
		else if(buttonName=="openMainMenu")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openMainMenu();
		}
		else if(buttonName=="openColorStyle")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openColorStyle();
		}
		else if(buttonName=="openColorGuide")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			// Any running image download is cancelled before the colour guide opens.
			panel.CancelDownloadImage();
			panel.openColorGuide();
		}
		else if(buttonName=="openColorPlanner")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openColorPlanner();
		}
		else if(buttonName=="openDownloadImageMag1")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openDownloadImageColorPlanner();
		}
		else if(buttonName=="openDownloadImageMag2")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openDownloadImageExterio();
		}
		else if(buttonName=="openDownloadImageMag3")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openDownloadImageImpression();
		}
		else if(buttonName=="RetryMagzineDownload")
		{
			DownloadImages panel= objectHavingScript.GetComponent<DownloadImages>();
			panel.RetryDownload();
		}
		else if(buttonName=="nextImage")
		{
			SlideShowHelperBravalin panel= objectHavingScript.GetComponent<SlideShowHelperBravalin>();
			panel.NextImage();
		}
		else if(buttonName=="previousImage")
		{
			SlideShowHelperBravalin panel= objectHavingScript.GetComponent<SlideShowHelperBravalin>();
			panel.PreviousImage();
		}
		else if(buttonName=="openPlayURL")
		{
			Application.OpenURL("http://goo.gl/qHTVI");
		}
		else if(buttonName == "openBravalinURL")
		{
			Application.OpenURL("http://www.bravalin.example/");
		}
		else if(buttonName=="openExterio")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openExterio();
		}
		else if(buttonName=="openImpression")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openImpression();
		}
		else if(buttonName=="openColorSelectorFromAR")
		{
			Screen.orientation = ScreenOrientation.Landscape;
			// setFromScene records 1 for this branch and 2 for openMenuFromXploarAR before the
			// main menu loads, so the two return paths can be told apart.
			MyStaticClass  singletonClass=  MyStaticClass.getInstance();
			
			singletonClass.setFromScene(1);
			
			Application.LoadLevel("MainMenu");
		}
		else if(buttonName=="openMenuFromXploarAR")
		{
			Screen.orientation = ScreenOrientation.Landscape;
			MyStaticClass  singletonClass=  MyStaticClass.getInstance();
			
			singletonClass.setFromScene(2);
			
			Application.LoadLevel("MainMenu");
		}
		else if(buttonName == "openAugmentedReality")
		{
			Screen.orientation = ScreenOrientation.Landscape;
			// The colour download is stopped before the AR view opens, so objectHavingScript must
			// carry both FetchBravalinImages and MenuSelection.
			FetchBravalinImages fetchImages= objectHavingScript.GetComponent<FetchBravalinImages>();
			fetchImages.StopDownload();
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			panel.openAugmentedReality();

		}
		
		else if(buttonName == "openXploarAR")
		{
			MenuSelection panel= objectHavingScript.GetComponent<MenuSelection>();
			// The loading message is switched on first. The coroutine then waits one second before
			// the synchronous scene load, so the message is visible during that second.
			panel.ShowLoadingMsg(true);
			StartCoroutine(LoadXploarAR());
		}
	}



	/// <summary>
	/// Keeps this object active while the level loads in the background. Because
	/// allowSceneActivation is false, the load stays short of completion until activation is
	/// allowed: its progress stops at 0.9, which is what the wait below looks for.
	/// </summary>
	IEnumerator load(string levelName)
    {
		AsyncOperation async  = Application.LoadLevelAsync(levelName);
		async.allowSceneActivation = false;
		NGUITools.SetActive(gameObject, true);

		while(async.progress < 0.9f){
			yield return null;
		}

		// The object is hidden before activation is allowed, so it is gone by the time the new
		// scene takes over.
		NGUITools.SetActive(gameObject, false);
		async.allowSceneActivation = true;
    }

	IEnumerator LoadColorLevel(string levelName)
	{
		// objectHavingScript is shown for two seconds before the synchronous load replaces the
		// scene.
		NGUITools.SetActive(objectHavingScript, true);
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(levelName);

	}

	IEnumerator LoadXploarAR()
	{
		// This is the one-second pause that lets the loading message from the openXploarAR branch
		// appear.
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("DorretecCloud");
	}
}
