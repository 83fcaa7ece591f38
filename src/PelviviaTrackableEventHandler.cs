/*
 * Reacts to Vuforia tracking state for the target this component sits on. Start registers it with
 * the TrackableBehaviour and runs the lost path at once, so the content starts hidden. After that,
 * each state change either shows the child renderers and colliders, notifies the ContentManager
 * and any SlideShowAR and stops the ObjectTracker's target finder, or hides them again and
 * notifies the same objects.
 */
using UnityEngine;
using Vuforia;


public class PelviviaTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	private TrackableBehaviour mTrackableBehaviour;
	
	private bool mHasBeenFound;
	private bool mLostTracking;
	private float mSecondsSinceLost;
	
     private ContentManager mContentManager;
	
	private SlideShowAR slideShowAR;
	
	// Use this for initialization
	void Start ()
	{
		
		 mContentManager = (ContentManager)FindObjectOfType(typeof(ContentManager));
		
		       mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        OnTrackingLost();
		
	}
	
    public void OnTrackableStateChanged(
            TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found; any other status, including a
        // drop to not found, takes the lost path.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }
    
	
	#region PROTECTED_METHODS
	
	
	
    /// <summary>
    /// This method is called when tracking starts
    /// </summary>
    void OnTrackingFound()
    {        
		
		mContentManager.OnTrackingFound();
		
		
		
	
		
		// Enable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }

		slideShowAR = (SlideShowAR)FindObjectOfType(typeof(SlideShowAR));
		if(slideShowAR != null)
		{
			slideShowAR.OnTrackingFound();	
		}

		ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        if (objectTracker != null)
        {
            // Stopping the target finder halts further cloud recognition while this target is in
            // view.
            objectTracker.TargetFinder.Stop();
		}	
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


    /// <summary>
    /// This method is called when tracking is lost
    /// </summary>
    void OnTrackingLost()
    {
		
		mContentManager.OnTrackingLost();	
		
		// slideShowAR is assigned only in OnTrackingFound, so the call made from Start skips this
		// notification.
		if(slideShowAR != null)
		{
			slideShowAR.OnTrackingLost();		
		}
		
        // Disable rendering:
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
	
	#endregion //PROTECTED_METHODS
}
