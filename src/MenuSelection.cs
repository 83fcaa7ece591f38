/*
 * Switches the visible NGUI panel of a menu UI. Each open method sets the screen orientation, sets
 * the two exit flags that other code reads through isExitForSelector and isExitForDownload, and
 * calls setFadeOut. setFadeOut deactivates every listed panel that is active and then activates
 * the requested one. Start reads a scene marker from MyStaticClass to pick the first panel: 1
 * opens the colour selector, 2 opens augmented reality, and anything else opens the main menu. The
 * three download entry methods also pass a number, 1, 2 or 3, to the DownloadImages component on
 * the download panel.
 */
using UnityEngine;

public class MenuSelection : MonoBehaviour {
	
	/// <summary>
	/// This flag is true only while the colour selection panel is open. openColorSelector sets it,
	/// and every other open method clears it.
	/// </summary>
	private bool isSelectorExit     =false;
	/// <summary>
	/// This flag is true only after one of the three openDownloadImage methods. The other open
	/// methods clear it, and CancelDownloadImage leaves it unchanged.
	/// </summary>
	private bool isDownloadExit     =false;
	
	public GameObject mAboutUs;
	public GameObject mMainMenu;
	public GameObject mColorStyle;
	public GameObject mcolorGuide;
	public GameObject mColorPlanner;
	public GameObject mDownloadImage;
	public GameObject mErrorDownload;
	public GameObject mExterioColor;
	public GameObject mImpression;
	public GameObject mColorSelection;
	public GameObject mColorWaitPanel;
	public GameObject mPanelExitSelector;		//On App Exit i.e on quit application display
	public GameObject mAugmentedReality;
	public GameObject mPanelExitDownload;		//On App Exit i.e on quit application display
	
	public GameObject mLoadingMsg;
	
	public float fadeInterval = 0.5f;
	
	/// <summary>
	/// Tweens the panel's alpha to 0 over fadeInterval seconds.
	/// </summary>
	private void MiniAllAlphaValue(GameObject currentPanel) {
		TweenAlpha.Begin(currentPanel, fadeInterval, 0f);
	}
	
	private void MaxSingleAlphaValue(GameObject currentPanel) {
		TweenAlpha.Begin(currentPanel, fadeInterval, 1f);
	}
	
	/// <summary>
	/// A duration of 0 applies alpha 0 at once instead of animating.
	/// </summary>
	private void InstantAlPhaMin(GameObject currentPanel) {
		TweenAlpha.Begin(currentPanel, 0f, 0f);
	}
	
	void Start() {
		MyStaticClass myStaticClass = MyStaticClass.getInstance();
		ShowLoadingMsg(false);
		// The marker is reset to 0 after it has been used for 1 or 2. The main-menu branch leaves
		// it as it is.
		if(myStaticClass.getFromScene()==1) {
			openColorSelector();
			myStaticClass.setFromScene(0);
		} else if(myStaticClass.getFromScene()==2) {
			openAugmentedReality();
			myStaticClass.setFromScene(0);
		} else {
			openMainMenu();
		}
	}
	
	public bool isExitForSelector() {
		return isSelectorExit;
	}
	
	public bool isExitForDownload() {
		return isDownloadExit;
	}
	
	/// <summary>
	/// Panels switch instantly through SetActive, and no alpha tween is involved. mColorWaitPanel
	/// and mLoadingMsg are not in this list, so they keep their state; openMainMenu and
	/// openAugmentedReality hide them themselves.
	/// </summary>
	private void setFadeOut(GameObject visibleObject) {
		if(mAboutUs.activeInHierarchy) {
			NGUITools.SetActive(mAboutUs, false);
		}
		if(mMainMenu.activeInHierarchy) {
			NGUITools.SetActive(mMainMenu, false);
		}
		if(mColorStyle.activeInHierarchy) {
			NGUITools.SetActive(mColorStyle, false);
		}
		if(mcolorGuide.activeInHierarchy) {
			NGUITools.SetActive(mcolorGuide, false);
		}
		if(mColorPlanner.activeInHierarchy) {
			NGUITools.SetActive(mColorPlanner, false);
		}
		if(mDownloadImage.activeInHierarchy) {
			NGUITools.SetActive(mDownloadImage, false);
		}
		if(mErrorDownload.activeInHierarchy) {
			NGUITools.SetActive(mErrorDownload, false);
		}
		if(mExterioColor.activeInHierarchy) {
			NGUITools.SetActive(mExterioColor, false);
		}
		if(mImpression.activeInHierarchy) {
			NGUITools.SetActive(mImpression, false);
		}
		if(mColorSelection.activeInHierarchy) {
			NGUITools.SetActive(mColorSelection, false);
		}
		if(mPanelExitSelector.activeInHierarchy) {
			NGUITools.SetActive(mPanelExitSelector, false);
		}
		if(mAugmentedReality.activeInHierarchy) {
			NGUITools.SetActive(mAugmentedReality, false);
		}
		if(mPanelExitDownload.activeInHierarchy) {
			NGUITools.SetActive(mPanelExitDownload, false);
		}
		// Activation comes last. If the target panel was already active, the checks above turned
		// it off first, and this turns it back on.
		setFadeIn(visibleObject);
	}
	
	private void setFadeIn(GameObject visibleObject) {
		NGUITools.SetActive(visibleObject, true);
	}
	
	public void openMainMenu() {
		// Every panel except the download screen is shown in landscape.
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		NGUITools.SetActive(mColorWaitPanel, false);
		setFadeOut(mMainMenu);
	}
	
	public void openAboutUs() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		setFadeOut(mAboutUs);
	}
	
	public void openColorStyle() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		setFadeOut(mColorStyle);
	}
	
	public void openColorGuide() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		setFadeOut(mcolorGuide);
	}
	
	public void openColorPlanner() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		NGUITools.SetActive(mPanelExitDownload, false);
		setFadeOut(mColorPlanner);
	}
	
	public void openDownloadImageColorPlanner() {
		// The download screen is the only panel opened in portrait. CancelDownloadImage switches
		// back to landscape.
		Screen.orientation = ScreenOrientation.Portrait;
		isSelectorExit = false;
		isDownloadExit = true;
		setFadeOut(mDownloadImage);
		// This runs after setFadeOut, so the download panel is already active when it receives its
		// number. The three download methods differ only in this argument: 1 here, 2 for Exterio,
		// 3 for Impression.
		DownloadImages dImage=mDownloadImage.GetComponent<DownloadImages>();
		dImage.SetMagazineDetail(1);
	}
	
	public void openDownloadImageExterio() {
		Screen.orientation = ScreenOrientation.Portrait;
		isSelectorExit = false;
		isDownloadExit = true;
		setFadeOut(mDownloadImage);
		DownloadImages dImage=mDownloadImage.GetComponent<DownloadImages>();
		dImage.SetMagazineDetail(2);
	}
	
	public void openDownloadImageImpression() {
		Screen.orientation = ScreenOrientation.Portrait;
		isSelectorExit = false;
		isDownloadExit = true;
		setFadeOut(mDownloadImage);
		DownloadImages dImage=mDownloadImage.GetComponent<DownloadImages>();
		dImage.SetMagazineDetail(3);
	}
	
	public void openExterio() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		NGUITools.SetActive(mPanelExitDownload, false);
		setFadeOut(mExterioColor);
	}
	
	public void openImpression() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		NGUITools.SetActive(mPanelExitDownload, false);
		setFadeOut(mImpression);
	}
	
	
	public void openColorSelector() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = true;
		isDownloadExit = false;
		setFadeOut(mColorSelection);
	}
	
	public void openAugmentedReality() {
		Screen.orientation = ScreenOrientation.Landscape;
		isSelectorExit = false;
		isDownloadExit = false;
		// Clears any loading message left over from the previous screen before showing the
		// augmented reality panel.
		ShowLoadingMsg(false);
		setFadeOut(mAugmentedReality);
	}
	
	/// <summary>
	/// Only restores landscape and tells the downloader to stop. It does not switch panels or clear
	/// isDownloadExit, and it skips the call if the panel has no DownloadImages component.
	/// </summary>
	public void CancelDownloadImage() {
		Screen.orientation = ScreenOrientation.Landscape;
		DownloadImages dImage=mDownloadImage.GetComponent<DownloadImages>();
		if(dImage!=null) {
			dImage.CancelDownload();
		}
	}
	
	/// <summary>
	/// The loading message is toggled separately from panel switching, so it can sit on top of any
	/// panel.
	/// </summary>
	public void ShowLoadingMsg(bool flag) {
		NGUITools.SetActive(mLoadingMsg, flag);
	}
}
