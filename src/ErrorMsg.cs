using UnityEngine;

/// <summary>
/// Shows an error on the scene's error panel (GlobalErrorDisplayHelper) and logs it.
/// </summary>
public class ErrorMsg {

	public static void New(string header, string message)
	{
		Debug.Log(header + ": " + message);
		GlobalErrorDisplayHelper errorDisplay = (GlobalErrorDisplayHelper)Object.FindObjectOfType(typeof(GlobalErrorDisplayHelper));
		if (errorDisplay != null)
		{
			errorDisplay.ShowErrorDisplayMessage(header, message);
		}
	}
}
