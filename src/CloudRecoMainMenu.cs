using UnityEngine;
using Vuforia;

/// <summary>
/// Camera controls of the AR scene's menu: focus once, and the torch on and off.
/// </summary>
public class CloudRecoMainMenu : MonoBehaviour {

	private bool mFlashEnabled = false;

	public void TriggerFocusOnce()
	{
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
	}

	public void ToggleTorch()
	{
		if (CameraDevice.Instance.SetFlashTorchMode(!mFlashEnabled))
		{
			mFlashEnabled = !mFlashEnabled;
		}
	}
}
