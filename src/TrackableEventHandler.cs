/*
 * Shows or hides a tracked target's child content and controls its video as Vuforia reports
 * tracking changes. Start registers this handler and hides everything, and OnTrackableStateChanged
 * then routes each status to OnTrackingFound or OnTrackingLost. Found enables renderers and
 * colliders and may resume the child video after pausing every other playing one. Lost hides the
 * content and starts a timer, and Update pauses the child video once the target has stayed lost
 * for more than two seconds.
 */
using System;
using UnityEngine;
using Vuforia;
public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	private TrackableBehaviour mTrackableBehaviour;

	/// <summary>
	/// Stays false until the first detection, so the hide done in Start never drives the pause
	/// timer in Update.
	/// </summary>
	private bool mHasBeenFound;

	private bool mLostTracking;

	private float mSecondsSinceLost;

	private void Start()
	{
		this.mTrackableBehaviour = base.GetComponent<TrackableBehaviour>();
		if (this.mTrackableBehaviour)
		{
			this.mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
		// Hides the content until the first detection.
		this.OnTrackingLost();
	}

	private void Update()
	{
		if (this.mHasBeenFound && this.mLostTracking)
		{
			// The check runs before the increment, so the pause comes on the first frame after
			// more than two seconds of frame time have added up.
			if (this.mSecondsSinceLost > 2f)
			{
				VideoPlayerGlobal video = base.GetComponentInChildren<VideoPlayerGlobal>();
				if (video != null && video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
				{
					video.VideoPlayer.Pause();
				}
				// Clearing the flag makes the pause happen once per loss; a new loss resets the
				// count to zero.
				this.mLostTracking = false;
			}
			this.mSecondsSinceLost += Time.deltaTime;
		}
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		// Only DETECTED and TRACKED count as found; every other status hides the content.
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
		Renderer[] renderers = base.GetComponentsInChildren<Renderer>();
		Collider[] colliders = base.GetComponentsInChildren<Collider>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer renderer = renderers[i];
			renderer.enabled = true;
		}
		for (int j = 0; j < colliders.Length; j++)
		{
			Collider collider = colliders[j];
			collider.enabled = true;
		}
		Debug.Log("Trackable " + this.mTrackableBehaviour.TrackableName + " found");
		VideoPlayerGlobal video = base.GetComponentInChildren<VideoPlayerGlobal>();
		if (video != null && video.AutoPlay && video.VideoPlayer.IsPlayableOnTexture())
		{
			VideoPlayerHelper.MediaState status = video.VideoPlayer.GetStatus();
			// Paused, ready and stopped videos resume from their current position, and a video at
			// its end restarts from zero; other states are left alone.
			if (status == VideoPlayerHelper.MediaState.PAUSED || status == VideoPlayerHelper.MediaState.READY || status == VideoPlayerHelper.MediaState.STOPPED)
			{
				this.PauseOtherVideos(video);
				video.VideoPlayer.Play(false, video.VideoPlayer.GetCurrentPosition());
			}
			else if (status == VideoPlayerHelper.MediaState.REACHED_END)
			{
				this.PauseOtherVideos(video);
				video.VideoPlayer.Play(false, 0f);
			}
		}
		this.mHasBeenFound = true;
		// Cancels a pending pause if the target returns within two seconds.
		this.mLostTracking = false;
	}

	private void OnTrackingLost()
	{
		Renderer[] renderers = base.GetComponentsInChildren<Renderer>();
		Collider[] colliders = base.GetComponentsInChildren<Collider>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Renderer renderer = renderers[i];
			renderer.enabled = false;
		}
		for (int j = 0; j < colliders.Length; j++)
		{
			Collider collider = colliders[j];
			collider.enabled = false;
		}
		Debug.Log("Trackable " + this.mTrackableBehaviour.TrackableName + " lost");
		this.mLostTracking = true;
		this.mSecondsSinceLost = 0f;
	}

	private void PauseOtherVideos(VideoPlayerGlobal currentVideo)
	{
		// Searches every loaded VideoPlayerGlobal, not only the children of this target.
		VideoPlayerGlobal[] videos = (VideoPlayerGlobal[])UnityEngine.Object.FindObjectsOfType(typeof(VideoPlayerGlobal));
		for (int i = 0; i < videos.Length; i++)
		{
			VideoPlayerGlobal video = videos[i];
			if (video != currentVideo && video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
			{
				video.VideoPlayer.Pause();
			}
		}
	}
}
