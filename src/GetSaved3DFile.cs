using UnityEngine;
using System.Collections;
using System;
using System.IO;
public class GetSaved3DFile : MonoBehaviour
{

	public GameObject waitSpinner;
	public GameObject spinnerHolder;
	public GameObject noVideoAvailableText;
	public GameObject threeDPrefab;
	public GameObject threeDGrid;
	public float waitBeforeFetch = 2;
	/// <summary>
	/// The request and isDownloadActive are cleared together once a result is handled, so Update
	/// stops polling after one outcome.
	/// </summary>
	private WWW wwwGetFile;
	private bool isDownloadActive;
	private GameObject currentWaitSpinner;
	private string fileName="saved3D";
	private string deviceSaved3DPath;
	private string JSON_HEADER="saved3DDetails";
	// Use this for initialization
	void Start ()
	{
		NGUITools.SetActive (noVideoAvailableText, false);
		deviceSaved3DPath = Application.persistentDataPath + "/" + fileName;
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		ShowHideObject (true); //Enable it when fetching the graphic data

		// The coroutine is started by name, so renaming WaitForScreenShot without updating this
		// string breaks the fetch.
		StartCoroutine ("WaitForScreenShot");
	}
	// Update is called once per frame
	void Update ()
	{
		if (isDownloadActive) {
			Get3DDetailsFromFile ();
		}
	}
	void Awake(){
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	private void Get3DDetailsFromFile ()
	{
		if (wwwGetFile != null) {
			// While there is no error and the request is not yet done, neither branch runs, and
			// the next frame checks again.
			if (wwwGetFile.error == null && wwwGetFile.isDone) {
				Debug.Log ("URL:-" + wwwGetFile.url + " ,Progress:- " + wwwGetFile.progress);
			
				Add3DPrefab (wwwGetFile.text);
				wwwGetFile = null;
				isDownloadActive = false;
			} else if (wwwGetFile.error != null) {
				ShowHideObject (false);
				NGUITools.SetActive (noVideoAvailableText, true);
				Debug.Log ("Error reading savedVideos" + wwwGetFile.error.ToString ());
				wwwGetFile = null;
				isDownloadActive = false;
			}
		}
	}
	private void Add3DPrefab (string strfileContents)
	{
		Saved3DParser[] saved3DArray = null;
		try {
			// If parsing throws, saved3DArray stays null and the else branch shows the empty-state
			// text. A parsed but empty array takes the first branch, adds no cards and keeps that
			// text hidden.
			saved3DArray = Saved3DParser.Array (new JSON{serialized = strfileContents}.ToArray<JSON> (JSON_HEADER));
		} catch (Exception e) {
			
			ErrorMsg.New ("JSON parsing", e.Message);
		}
		if (saved3DArray!=null) {
			// Ids start at 1 and follow record order, so the first entry gets 1; the delete list
			// holds ids of this listing only.
			int count = 0;
			GlobalVariables.getInstance().GetSaved3D().Clear();
			foreach (Saved3DParser saved3D in saved3DArray) {
				count++;
				AddSingle3DPrefab (saved3D, count);
			}
			ShowHideObject (false);
			NGUITools.SetActive (noVideoAvailableText, false);
		} else {
			ShowHideObject (false); 
			NGUITools.SetActive (noVideoAvailableText, true);
		}
		
	}
	private void AddSingle3DPrefab (Saved3DParser nParser, int id)
	{
		Debug.Log ("Adding Single 3D:- " + nParser.getBundleUrl ());
		// The values are written onto the prefab's own component. NGUITools.AddChild then
		// instantiates that prefab under the grid, so each new card carries the values set just
		// before it.
		Single3DObject single3D = threeDPrefab.gameObject.GetComponent<Single3DObject> ();
		single3D.InitSaved3D (id, nParser.getTargetName (), nParser.getAssetName (), nParser.getBundleUrl (), nParser.getAssetName (), nParser.getImageUrl (), nParser.getPosition (), nParser.getScale (), nParser.getRotation (), nParser.getSavedScale ());
		NGUITools.AddChild (threeDGrid, threeDPrefab);
		UIGrid cardGrid = threeDGrid.GetComponent<UIGrid> ();
		cardGrid.Reposition ();
		// Repositions at once and also flags the grid to lay out again on its next update.
		cardGrid.repositionNow = true; 
		
		
	}


	IEnumerator WaitForScreenShot ()
	{
		yield return new WaitForSeconds (waitBeforeFetch);
		LoadAR3D ();
	}

	/// <summary>
	/// Passing true adds a fresh spinner each call. Passing false destroys only the one last stored
	/// in currentWaitSpinner. Nothing happens when no spinner prefab is assigned.
	/// </summary>
	private void ShowHideObject (bool isSetAcivate)
	{
		if (waitSpinner != null) {
			if (isSetAcivate) {
				
				currentWaitSpinner = NGUITools.AddChild (spinnerHolder, waitSpinner);
				
			} else {
				
				if (currentWaitSpinner != null) {
					DestroyImmediate (currentWaitSpinner.gameObject);
					
				}
			}
		}
	}

	private void LoadAR3D ()
	{
		
		if (CheckFileInPersistant (fileName)) {
			wwwGetFile = new WWW ("file://" + deviceSaved3DPath);
			isDownloadActive = true;
		} else {
			ShowHideObject (false);
			NGUITools.SetActive (noVideoAvailableText, true);
		}
	}
	/// <summary>
	/// Looks only under persistentDataPath, joined with a forward slash.
	/// </summary>
	private bool CheckFileInPersistant (string fileName)
	{
		string tDetailsPath = Application.persistentDataPath + "/" + fileName;
		if (File.Exists (tDetailsPath)) {
			return true;
		}
		
		return false;	
	}
}
