/*
 * Re-enables Vuforia cloud recognition on request so another target can be scanned, and tells the
 * ContentManager that the current target was removed.
 */
using UnityEngine;
using Vuforia;

[RequireComponent(typeof(CloudRecoBehaviour))]  // Used to activate and start CloudReco
public class ResetCloudScan : MonoBehaviour
{
	private static float DeviceDependentScale
	{
	    get
	    {
	        // Gives the smaller screen side divided by 480: a 1920 by 1080 screen gives 1080/480 =
	        // 2.25 in either orientation.
	        return (Screen.width > Screen.height) ? Screen.height/480f : Screen.width/480f;
	    }
	}
	
	// the CloudReco behaviour
    CloudRecoBehaviour mCloudRecoBehaviour;

    // the Content Manager to get access to the cloud reco results
    ContentManager mContentManager;
	
	
	// Use this for initialization
	void Start ()
	{
		mCloudRecoBehaviour = (CloudRecoBehaviour)FindObjectOfType(typeof(CloudRecoBehaviour));
        mContentManager = (ContentManager)FindObjectOfType(typeof(ContentManager));
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void RescanTarget()
	{
		// Nothing happens unless cloud recognition is initialized and currently disabled, so
		// repeated calls while it is scanning do not call TargetDeleted again.
		if (mCloudRecoBehaviour.CloudRecoInitialized && !mCloudRecoBehaviour.CloudRecoEnabled)
		{
			// Enable the CloudRecoBehaviour if it is initialized
            		// and if it was disabled before
			mCloudRecoBehaviour.CloudRecoEnabled = true;
			
			mContentManager.TargetDeleted();
		}
	}
}
