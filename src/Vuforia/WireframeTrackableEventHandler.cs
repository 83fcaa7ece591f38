/*
 * Shows or hides a tracked target's child content as Vuforia reports its tracking state. Start
 * registers this handler with the TrackableBehaviour on the same object. After that, each state
 * change enables every child Renderer, Collider and WireframeBehaviour when the status is DETECTED
 * or TRACKED, disables them for any other status, and logs the trackable's name.
 */
using UnityEngine;

namespace Vuforia
{
    public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        private TrackableBehaviour mTrackableBehaviour;

        void Start()
        {
            // Without a TrackableBehaviour on this object no handler is registered, and the
            // content keeps whatever enabled state it starts with.
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            { 
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Any status other than these two is treated as lost, so the content is hidden.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        private void OnTrackingFound()
        {

            // Passing true includes components on inactive children, so they are switched as well
            // and already have the right state when those children become active.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeBehaviour = GetComponentsInChildren<WireframeBehaviour>(true);
            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }
            // Enable colliders:

            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            // Enable Wireframe components:

            foreach (WireframeBehaviour wireframe in wireframeBehaviour)
            {
                wireframe.enabled = true;
            }
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }

        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeBehaviour = GetComponentsInChildren<WireframeBehaviour>(true);
            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }
            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }
            foreach (WireframeBehaviour wireframe in wireframeBehaviour)
            {
                wireframe.enabled = false;
            }
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }
    }
}
