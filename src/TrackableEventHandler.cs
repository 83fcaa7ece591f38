using System;
using UnityEngine;
using Vuforia;
public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	private TrackableBehaviour mTrackableBehaviour;

	private bool mHasBeenFound;

	private bool mLostTracking;

	private float mSecondsSinceLost;

	public TrackableEventHandler()
	{
	}

	private void Start()
	{
		this.mTrackableBehaviour = base.GetComponent<TrackableBehaviour>();
		if (this.mTrackableBehaviour)
		{
			this.mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
		this.OnTrackingLost();
	}

	private void Update()
	{
		if (this.mHasBeenFound && this.mLostTracking)
		{
			if (this.mSecondsSinceLost > 2f)
			{
				VideoPlayerGlobal componentInChildren = base.GetComponentInChildren<VideoPlayerGlobal>();
				if (componentInChildren != null && componentInChildren.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
				{
					componentInChildren.VideoPlayer.Pause();
				}
				this.mLostTracking = false;
			}
			this.mSecondsSinceLost += Time.deltaTime;
		}
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if (newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
		{
			this.OnTrackingFound();
		}
		else
		{
			this.OnTrackingLost();
		}
	}

	private void OnTrackingFound()
	{
		Renderer[] componentsInChildren = base.GetComponentsInChildren<Renderer>();
		Collider[] componentsInChildren2 = base.GetComponentsInChildren<Collider>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Renderer renderer = componentsInChildren[i];
			renderer.enabled = true;
		}
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			Collider collider = componentsInChildren2[j];
			collider.enabled = true;
		}
		Debug.Log("Trackable " + this.mTrackableBehaviour.TrackableName + " found");
		VideoPlayerGlobal componentInChildren = base.GetComponentInChildren<VideoPlayerGlobal>();
		if (componentInChildren != null && componentInChildren.AutoPlay && componentInChildren.VideoPlayer.IsPlayableOnTexture())
		{
			VideoPlayerHelper.MediaState status = componentInChildren.VideoPlayer.GetStatus();
			if (status == VideoPlayerHelper.MediaState.PAUSED || status == VideoPlayerHelper.MediaState.READY || status == VideoPlayerHelper.MediaState.STOPPED)
			{
				this.PauseOtherVideos(componentInChildren);
				componentInChildren.VideoPlayer.Play(false, componentInChildren.VideoPlayer.GetCurrentPosition());
			}
			else if (status == VideoPlayerHelper.MediaState.REACHED_END)
			{
				this.PauseOtherVideos(componentInChildren);
				componentInChildren.VideoPlayer.Play(false, 0f);
			}
		}
		this.mHasBeenFound = true;
		this.mLostTracking = false;
	}

	private void OnTrackingLost()
	{
		Renderer[] componentsInChildren = base.GetComponentsInChildren<Renderer>();
		Collider[] componentsInChildren2 = base.GetComponentsInChildren<Collider>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Renderer renderer = componentsInChildren[i];
			renderer.enabled = false;
		}
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			Collider collider = componentsInChildren2[j];
			collider.enabled = false;
		}
		Debug.Log("Trackable " + this.mTrackableBehaviour.TrackableName + " lost");
		this.mLostTracking = true;
		this.mSecondsSinceLost = 0f;
	}

	private void PauseOtherVideos(VideoPlayerGlobal currentVideo)
	{
		VideoPlayerGlobal[] array = (VideoPlayerGlobal[])UnityEngine.Object.FindObjectsOfType(typeof(VideoPlayerGlobal));
		for (int i = 0; i < array.Length; i++)
		{
			VideoPlayerGlobal videoPlaybackBehaviour = array[i];
			if (videoPlaybackBehaviour != currentVideo && videoPlaybackBehaviour.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
			{
				videoPlaybackBehaviour.VideoPlayer.Pause();
			}
		}
	}
}
