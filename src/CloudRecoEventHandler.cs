using UnityEngine;
using Vuforia;

/// <summary>
/// Receives the cloud recognition results of the AR scene. A new result stops further scanning
/// until ResetCloudScan.RescanTarget enables it again, and hands the target's metadata to the
/// ContentManager.
/// </summary>
public class CloudRecoEventHandler : MonoBehaviour, ICloudRecoEventHandler {

	private CloudRecoBehaviour mCloudRecoBehaviour;
	private ContentManager mContentManager;

	void Start () {
		mCloudRecoBehaviour = GetComponent<CloudRecoBehaviour>();
		mContentManager = (ContentManager)FindObjectOfType(typeof(ContentManager));
		if (mCloudRecoBehaviour)
		{
			mCloudRecoBehaviour.RegisterEventHandler(this);
		}
	}

	public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult)
	{
		mCloudRecoBehaviour.CloudRecoEnabled = false;
		mContentManager.TargetCreated(targetSearchResult.MetaData);
	}
}
