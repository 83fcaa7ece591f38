/*
 * Connects a barcode and QR scanner plugin to an NGUI label. Start initializes the scanner and
 * subscribes to its message and event callbacks, and OnDestroy unsubscribes them. startScanner
 * clears the last result and launches a scan. onScannerMessage stores the decoded text and shows
 * it. It reveals the Go button when the text looks like a web address, so RedirectQRUrl can open
 * it.
 */
using UnityEngine;

public class EasyCodeScannerExample : MonoBehaviour {

	/// <summary>
	/// Static, so all instances share the last result, and RedirectQRUrl opens whatever was stored
	/// most recently.
	/// </summary>
	private static string dataStr;
	public UILabel displayLabel;
	public GameObject GoButton;
	// Use this for initialization
	void Start () 
	{
		dataStr = string.Empty;
		NGUITools.SetActive (GoButton, false);
		EasyCodeScanner.Initialize();
		
		EasyCodeScanner.OnScannerMessage += onScannerMessage;
		EasyCodeScanner.OnScannerEvent += onScannerEvent;
	}
	public void startScanner()
	{
		dataStr = string.Empty;
		NGUITools.SetActive (GoButton, false);
		EasyCodeScanner.launchScanner(true, "Scanning...", -1, true);
	}
	
	void OnDestroy()
	{
		EasyCodeScanner.OnScannerMessage -= onScannerMessage;
		EasyCodeScanner.OnScannerEvent -= onScannerEvent;
	}
	
	private void onScannerMessage(string data)
	{
		Debug.Log("EasyCodeScannerExample - onScannerMessage data=:" + data);
		dataStr = data;
		displayLabel.text = dataStr;
		// Only these three prefixes count as a link; any other text leaves the Go button hidden.
		if (dataStr.StartsWith ("http://") || dataStr.StartsWith ("https://") || dataStr.StartsWith ("www.")) {
			NGUITools.SetActive (GoButton, true);
		}
	}
	public void RedirectQRUrl()
	{
		Application.OpenURL (dataStr);
	}
	private void onScannerEvent(string eventStr)
	{
		Debug.Log("EasyCodeScannerExample - onScannerEvent:" + eventStr);
	}
}
