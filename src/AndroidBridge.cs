/*
 * Bridges Unity code to the running Android activity. Initialize creates one GameObject carrying
 * this component, and both call methods refuse to run until it exists; they then invoke Java
 * methods by name on the current activity. Strings that reach the private handler are passed on
 * through a static event to any subscribers.
 */
using UnityEngine;
using System;

public class AndroidBridge : MonoBehaviour
{


    public static event Action<string> OnNordavelShowEvent;

    /// <summary>
    /// Set once by Initialize; later calls see it non-null and create nothing, so repeated
    /// initialization keeps a single bridge object.
    /// </summary>
    private static AndroidBridge instance;

	    public static void Initialize()
	    {
	        Debug.Log("Application Init");
	        if (instance == null)
	        {
	            var obj = new GameObject("NordavelBridge");
	            obj.AddComponent<AndroidBridge>();
	            instance = obj.GetComponent<AndroidBridge>();
	        }
	    }
	
		public static void CallAlert(string defaultTxt)
		{
			if( instance == null ) 											// instance null means android bridge is not initialized
			{
				Debug.LogError("AndroiddBridge - launchContosoMap error : ScriptObject  must be initialized before.");
				return;
			}
			
			// Each call fetches the activity from UnityPlayer's static currentActivity field, and
			// the using blocks release both Java references afterwards.
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("showMessage", defaultTxt);
			}
		}
		
		public static void CallSocialShareAdvanced(string defaultTxt, string subject, string url, string img)
		{
			if( instance == null ) 											// instance null means android bridge is not initialized
			{
	            Debug.Log("instance is null");
				Debug.LogError("AndroiddBridge - error : ScriptObject  must be initialized before.");
				return;
			}
	        string imgPath =  Application.persistentDataPath + "/" + img;
	        if (img.StartsWith("http"))
	        {
	            imgPath = img;
	        }
	
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("SocialMessageAdvanced", defaultTxt, subject, url, imgPath);
			}
		}

	
	private void onNordavelShowEvent(string eventStr)
	{
		// With no subscribers the event is null and the string is dropped.
		if (OnNordavelShowEvent != null)
		{
			OnNordavelShowEvent(eventStr);
		}
	}
}
