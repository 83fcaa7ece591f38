/*
 * Shows and hides an NGUI error panel and fills its header and message labels; showing activates
 * the panel before writing the texts, and hiding deactivates it and restores the header to XPLOAR
 * with an empty message.
 */
using UnityEngine;

public class GlobalErrorDisplayHelper : MonoBehaviour {

	//Error Panel
	public GameObject UIComponentGameObject;
	
	// UI Paragraph to manipulate	
	public UILabel headerText;
	
	// UI Paragraph to manipulate	
	public UILabel displayMsg;
	

	void Start () {
	}
	
	// display's error message with header and paragraph text
	public void ShowErrorDisplayMessage (string headerText, string displayMsg) {
		ShowErrorDisplay();
		SetHeaderText(headerText);
		SetDisplayMsgText(displayMsg);		
	}
	
	// hide the error message window
	public void HideErrorDisplayMessage () {
		HideErrorDisplay();
		SetHeaderText("XPLOAR");
		SetDisplayMsgText(string.Empty);			
	}
	
	/// <summary>
	/// Each helper skips its work when its referenced object is not assigned, so a partly wired
	/// panel still shows whatever parts exist.
	/// </summary>
	private void ShowErrorDisplay() {
		if(UIComponentGameObject!=null)
		{
			NGUITools.SetActive(UIComponentGameObject, true);	
		}
	}
	private void HideErrorDisplay() {
		if(UIComponentGameObject!=null)
		{
			NGUITools.SetActive(UIComponentGameObject, false);
		}
	}
	
	private void SetHeaderText(string text) {
		if(headerText!=null)
		{
			headerText.text = text;
		}
	}
	
	private void SetDisplayMsgText(string text) {
		if(displayMsg!=null)
		{
			displayMsg.text = text;
		}
	}
	void Update () {
	}
}
