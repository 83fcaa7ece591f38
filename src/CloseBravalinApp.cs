/*
 * Picks one of three exit panels from the state that a MenuSelection on another object reports:
 * one for the selector, one for downloads, and one for the app when neither applies. Escape shows
 * the matching panel and fades it in, CloseExitPanel hides it, and CloseApp quits.
 */
using UnityEngine;

public class CloseBravalinApp : MonoBehaviour {

    public GameObject exitPanel;
    public GameObject exitPanelApp;
    public GameObject exitPanelDownload;
    public GameObject objectHavingScript;
    private MenuSelection menuSelection;

	// Use this for initialization
	void Start () {
        // objectHavingScript must be assigned. CloseExitPanel reads menuSelection without a null
        // check, so it depends on this lookup having found the component.
        menuSelection = objectHavingScript.GetComponent<MenuSelection>();	
	}
	
    public void CloseApp()
    { 
        Application.Quit();
    }

    public void CloseExitPanel()
    {
        // The app panel is the fallback, used only when neither the selector exit nor the download
        // exit is in effect. This matches the last branch in Update.
        if (exitPanelApp != null && !menuSelection.isExitForSelector() && !menuSelection.isExitForDownload())
        {
            NGUITools.SetActive(exitPanelApp, false);
        }
        else if (exitPanel != null && menuSelection.isExitForSelector())
        {
            NGUITools.SetActive(exitPanel, false);
        }
        else if (exitPanelDownload != null && menuSelection.isExitForDownload())
        {
            NGUITools.SetActive(exitPanelDownload, false);
        }
    }

	// Update is called once per frame
	void Update () {
	   if(Input.GetKeyDown(KeyCode.Escape))
	    {
            if (menuSelection != null)
            {
				if (exitPanel != null && menuSelection.isExitForSelector() ) 
				{
					NGUITools.SetActive(exitPanel, true);
					// This asks NGUI to tween the panel's alpha to 1 over a duration of 0, so the
					// panel appears fully opaque right away.
					TweenAlpha.Begin(exitPanel, 0, 1);
				}
				else if (exitPanelDownload != null && menuSelection.isExitForDownload()) 
				{
					NGUITools.SetActive(exitPanelDownload, true);
					TweenAlpha.Begin(exitPanelDownload, 0, 1);
				}
				else if (exitPanelApp != null && !menuSelection.isExitForSelector () && !menuSelection.isExitForDownload () ) 
				{
					NGUITools.SetActive(exitPanelApp, true);
					TweenAlpha.Begin(exitPanelApp, 0, 1);
				}
            }
	    }
	}
}
