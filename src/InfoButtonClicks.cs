/*
 * Routes a click on an info-screen button to an action chosen by the per-instance
 * clickedButtonName. Start caches the InfoScript found on objectHavingScript, and OnClick maps the
 * panel buttons to SwitchPanels indices 1 to 4, opens a store page for rating, or asks an
 * AndroidMapInterface on the same object to share. Enum values with no case, such as
 * ShareVideoButton, fall to default and do nothing.
 */
using UnityEngine;

public class InfoButtonClicks : MonoBehaviour {
	
	
	public enum ButtonClicked{BackButton,AboutUsButton,ComingSoonButton,TearnsAndConditionsButton,ShareVideoButton,FaceBookTwitterButton,ShareXploar,TwitterButton,RateAppButton};
	public ButtonClicked clickedButtonName ;
	
	private const string IOS_APP_ID 		 = "YOUR_IOS_APP_ID";
	private const string ANDROID_APP_ID 	 = "YOUR_ANDROID_APP_ID";
	
	private InfoScript infoScript;
	public GameObject objectHavingScript;
	// Use this for initialization
	void Start () {
	
			infoScript = objectHavingScript.GetComponent<InfoScript>();
	}
	
	void OnClick()
	{
		// These indices must match the numbering in InfoScript.SwitchPanels; Back is 1, the main
		// menu panel.
		switch(clickedButtonName)
		{
			case ButtonClicked.BackButton:
					infoScript = objectHavingScript.GetComponent<InfoScript>();
					infoScript.SwitchPanels(1);
					break;
			
			case ButtonClicked.AboutUsButton:
					infoScript = objectHavingScript.GetComponent<InfoScript>();
					infoScript.SwitchPanels(2);
					break;
			case ButtonClicked.RateAppButton:
					RateApp();
					break;
					
			case ButtonClicked.ComingSoonButton:
					infoScript = objectHavingScript.GetComponent<InfoScript>();
					infoScript.SwitchPanels(3);
					break;
					
			case ButtonClicked.TearnsAndConditionsButton:
					infoScript = objectHavingScript.GetComponent<InfoScript>();
					infoScript.SwitchPanels(4);
					break;
					
			
			// The share component is looked up on every click, not cached in Start, and receives
			// four fixed strings.
			case ButtonClicked.ShareXploar:
					AndroidMapInterface androidInterface = objectHavingScript.GetComponent<AndroidMapInterface>();
					androidInterface.CallSocialShareAdvanced("Experience augmented reality with XPLOAR.","Share XPLOAR Augmented Reality","http://onelink.to/example","http://demos.example/Showcase/AR/XPLOAR/Default/ImageFiles/video.png");
					break;
			default: break;
		}
			
	}
		
	void RateApp()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID&hl=en");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
