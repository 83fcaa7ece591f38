// Stand-in for the device's barcode scanner plug-in: launchScanner waits for the host's scan
// (command qr TEXT), then raises OnScannerMessage with the text.
using System;

public static class EasyCodeScanner
{
	public static event Action<string> OnScannerMessage;
	public static event Action<string> OnScannerEvent;
	static bool scanning;

	public static void Initialize() { }

	public static void launchScanner(bool showUI, string message, int symbols, bool forceLandscape)
	{
		scanning = true;
		OnScannerEvent?.Invoke("EVENT_OPENED");
	}

	/// <summary>The camera reads a code; nothing happens unless the scanner was launched.</summary>
	public static bool Scan(string text)
	{
		if (!scanning) return false;
		scanning = false;
		OnScannerMessage?.Invoke(text);
		OnScannerEvent?.Invoke("EVENT_CLOSED");
		return true;
	}
}
