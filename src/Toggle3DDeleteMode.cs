/*
 * Drives delete mode for the saved 3D grid through GlobalVariables' video-check flag.
 * ClickedDelete flips the flag. Update reflects the flag each frame by showing the Done button and
 * labelling the toggle Cancel or Delete. ClickedDone removes each card whose uniqueID is in the
 * shared delete list and deletes that card's cached bundle and png files. It then rewrites the
 * record file with the remaining cards and leaves delete mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class Toggle3DDeleteMode : MonoBehaviour
{
	public GameObject DoneButton;
	public UILabel DeleteModeButton;
	public GameObject threeDGrid;
	
	/// <summary>
	/// Filled lazily from the scene by getInstance, which returns null when no such component
	/// exists.
	/// </summary>
	private static Toggle3DDeleteMode instance = null;
	
	public static Toggle3DDeleteMode getInstance ()
	{
		if (instance == null) {
			instance = (Toggle3DDeleteMode)FindObjectOfType (typeof(Toggle3DDeleteMode));
		}
		
		return instance;
	}

	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GlobalVariables.getInstance().getIsVideoCheckEnable()){
			NGUITools.SetActive(DoneButton,true);
			DeleteModeButton.text="Cancel";
		}else{
			NGUITools.SetActive(DoneButton,false);
			DeleteModeButton.text="Delete";
		}
	}
	public void ClickedDelete(){
		if (GlobalVariables.getInstance().getIsVideoCheckEnable()){
			GlobalVariables.getInstance().setIsVideoCheckEnable(false);
		}else{
			GlobalVariables.getInstance().setIsVideoCheckEnable(true);
		}
	}
	
	
	public void ClickedDone ()
	{
		Debug.Log("Done Deleteting the 3D");
		ClearGrid ();
		// Cleared after the grid work, so the next Update hides Done and shows Delete again.
		GlobalVariables.getInstance().setIsVideoCheckEnable(false);
	}
	private void ClearGrid ()
	{
		List<GameObject> tDeleted3DList = new List<GameObject> ();
		UIGrid grid = threeDGrid.GetComponent<UIGrid> ();
		ArrayList saved3DArrayAfterDelete=new ArrayList();
		int Childcount=0;
		// Each child is expected to carry a Single3DObject, and Childcount counts every child
		// visited.
		foreach (Transform child in grid.transform) {
			Childcount++;
			Debug.Log("Insstance id:- "+ child.gameObject.GetInstanceID());
			Single3DObject saved3D = child.gameObject.GetComponent<Single3DObject> ();
			// Ids come from cards whose checkbox was ticked, through Single3DObject's toggle
			// handler.
			if (GlobalVariables.getInstance().GetSaved3D().Exists(x => x == saved3D.uniqueID)) {
				CheckDeleteFileInPersistant (saved3D.GetTargetName () + ".android.unity3d");
				CheckDeleteFileInPersistant (saved3D.GetTargetName () + ".png");
				tDeleted3DList.Add (child.gameObject);
				
			}else{
				// Rebuilds a record from the card's fields. The dll name fields and typeIndex take
				// fixed values, and webUrl and animationName stay empty.
				saved3DArrayAfterDelete.Add(new Saved3DParser("3D",saved3D.GetTargetName(),saved3D.GetBundleUrl(),saved3D.GetAssetName(),"Toggle3DDeleteode","Toggle3DDeleteode",saved3D.GetClassName(),1,saved3D.GetImageUrl(),string.Empty,string.Empty,saved3D.GetPosition(),saved3D.GetScale(),saved3D.GetRotation(),saved3D.GetSavedScale()));
			}
			
		}
		// With nothing kept the record is not rewritten here; it is removed below when cards went.
		if (saved3DArrayAfterDelete.Count > 0) {
			Saved3DFileOperation.getInstance().DeleteSaved3DFromFile(saved3DArrayAfterDelete);
		}
		if (tDeleted3DList.Count > 0) {
			// Each card is detached from the grid before it is destroyed, so Reposition below lays
			// out only the cards that remain.
			for (int i = tDeleted3DList.Count - 1; i >= 0; i--) {
				tDeleted3DList [i].transform.parent = null;
				NGUITools.Destroy (tDeleted3DList [i].gameObject);
				tDeleted3DList [i] = null;
			}
		}
		// Cards deleted and none kept means every card went, so the record file itself goes.
		if (tDeleted3DList.Count>0&&tDeleted3DList.Count==Childcount&&saved3DArrayAfterDelete.Count==0) {
			// For example, with 3 cards all ticked, 3 are deleted, 0 are kept, and 3 equals
			// Childcount, so the file is removed.
			Debug.Log("All 3D deleted");
			CheckDeleteFileInPersistant ("saved3D");
		}
		grid.Reposition ();
		grid.repositionNow = true;
		
	}

	/// <summary>
	/// A missing file is skipped. An IOException on delete is logged and the loop carries on.
	/// </summary>
	private void CheckDeleteFileInPersistant (string fileName)
	{
		string tDetailsPath = Application.persistentDataPath + "/" + fileName;
		Debug.Log("Deleting File:- "+tDetailsPath);
		
		if (File.Exists (tDetailsPath)) {
			
			try {
				File.Delete (tDetailsPath);
			} catch (IOException e) {
				Debug.Log ("Error:- " + e.Message);
				Debug.Log ("Error Deleting file:- " + tDetailsPath);
			}
		}
		
		
	}
}
