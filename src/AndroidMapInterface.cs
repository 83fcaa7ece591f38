/*
 * Initializes the Android bridge on Start, forwards alert and share requests to it, and logs the
 * events it raises.
 */
using UnityEngine;


public class AndroidMapInterface : MonoBehaviour
{
    #region MONOBEHAVIOUR_METHODS

    void Start()
    {
        AndroidBridge.Initialize();
        AndroidBridge.OnNordavelShowEvent += onNordavelShowEvent;
    }

    public void CallAlert(string text)
    {
        AndroidBridge.CallAlert(text);
    }

    public void CallSocialShareAdvanced(string text, string subject, string url, string imgName)
    {
        AndroidBridge.CallSocialShareAdvanced(text, subject, url, imgName);
    }
	
    private void onNordavelShowEvent(string eventStr)
    {
        Debug.Log("AndroidNordavelInterface - onNordavelShowEvent:" + eventStr);
    }

    void OnDestroy()
    {
        // Unsubscribing is needed because the static event would otherwise keep calling this
        // destroyed component.
        AndroidBridge.OnNordavelShowEvent -= onNordavelShowEvent;
    }

    #endregion MONOBEHAVIOUR_METHODS
}
