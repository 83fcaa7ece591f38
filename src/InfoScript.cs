/*
 * Keeps one of six panels shown at a time. SwitchPanels takes an index from 1 to 6 and activates
 * the matching panel while deactivating the other five, so the panels act as mutually exclusive
 * screens. Index 1 is the main menu, 2 About Us, 3 Coming Soon, 4 Terms and Conditions, 5 Share
 * Video and 6 Facebook/Twitter. Any other index falls to default and leaves every panel as it was.
 */
using UnityEngine;

public class InfoScript : MonoBehaviour {

/// <summary>
/// Assigned in the Inspector; the field order matches SwitchPanels indices 1 to 6.
/// </summary>
public GameObject mainMenuPanel;
public GameObject AboutUsPanel;
public GameObject ComingSoon;
public GameObject TermsandConditions;
public GameObject ShareVideo;
public GameObject FacebookTwitter;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SwitchPanels(int PanelIndex)
	{	
		// Every case sets all six panels, so the result never depends on which panel was showing
		// before the call.
		switch(PanelIndex)
		{
		case 1: 
			
					NGUITools.SetActive(mainMenuPanel,true);
					NGUITools.SetActive(AboutUsPanel,false);
					NGUITools.SetActive(ComingSoon,false);
					NGUITools.SetActive(TermsandConditions,false);
					NGUITools.SetActive(ShareVideo,false);
					NGUITools.SetActive(FacebookTwitter,false);
						
					break;
		
		case 2: 
						
					NGUITools.SetActive(mainMenuPanel,false);
					NGUITools.SetActive(AboutUsPanel,true);
					NGUITools.SetActive(ComingSoon,false);
					NGUITools.SetActive(TermsandConditions,false);
					NGUITools.SetActive(ShareVideo,false);
					NGUITools.SetActive(FacebookTwitter,false);
						
					break;
		
		case 3: 
					NGUITools.SetActive(mainMenuPanel,false);
					NGUITools.SetActive(AboutUsPanel,false);
					NGUITools.SetActive(ComingSoon,true);
					NGUITools.SetActive(TermsandConditions,false);
					NGUITools.SetActive(ShareVideo,false);
					NGUITools.SetActive(FacebookTwitter,false);
					
					break;
		case 4: 
					NGUITools.SetActive(mainMenuPanel,false);
					NGUITools.SetActive(AboutUsPanel,false);
					NGUITools.SetActive(ComingSoon,false);
					NGUITools.SetActive(TermsandConditions,true);
					NGUITools.SetActive(ShareVideo,false);
					NGUITools.SetActive(FacebookTwitter,false);
					
					break;
		case 5:
					NGUITools.SetActive(mainMenuPanel,false);
					NGUITools.SetActive(AboutUsPanel,false);
					NGUITools.SetActive(ComingSoon,false);
					NGUITools.SetActive(TermsandConditions,false);
					NGUITools.SetActive(ShareVideo,true);
					NGUITools.SetActive(FacebookTwitter,false);
					
					break;
		
		case 6: 
					NGUITools.SetActive(mainMenuPanel,false);
					NGUITools.SetActive(AboutUsPanel,false);
					NGUITools.SetActive(ComingSoon,false);
					NGUITools.SetActive(TermsandConditions,false);
					NGUITools.SetActive(ShareVideo,false);
					NGUITools.SetActive(FacebookTwitter,true);
					break;
			
		default: break;
		
		}
		
	}
}
