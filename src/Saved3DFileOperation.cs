using UnityEngine;
using System.Collections;
using System;
using System.IO;
public class Saved3DFileOperation : MonoBehaviour
{
	private string deviceSaved3DPath;
	private WWW wwwGetFile;
	private bool isDownloadActive;
	private Saved3DParser mParser;
	private bool isFoundDuplicate;
	private string fileName="saved3D";
	private string JSON_HEADER="saved3DDetails";
	/// <summary>
	/// Set only by getInstance on its first call. A copy placed in a scene some other way is not
	/// stored here.
	/// </summary>
	private static Saved3DFileOperation save3DDetails = null;
	public static Saved3DFileOperation getInstance ()
	{
		if (save3DDetails == null) {
			save3DDetails = new GameObject ("Saved3DFileOperation").AddComponent<Saved3DFileOperation> ();
		}
		
		return save3DDetails;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isDownloadActive) {
			Get3DDetailsFromFile ();
		}
	}

	public void Write3DToFile(string arType,string targetName,string bundleUrl,string assetName,string dllFileUrl,string dllFileName,string[] className,int typeIndex,string imageUrl,string webUrl,string animationName, Vector3 position,Vector3 localScale,Quaternion rotation,Vector3 savedScale){
		JSON jsonInfo = new JSON ();

		if (CheckFileInPersistant (fileName)) {
			try {
				// mParser must hold the new record before the read finishes, because
				// Add3DDetailsToFile compares against it. If this throws, mParser keeps whatever
				// value it had before.
				jsonInfo[JSON_HEADER] = new Saved3DParser(arType,targetName,bundleUrl,assetName,dllFileUrl,dllFileName,className,typeIndex,imageUrl,webUrl,animationName,position,localScale,rotation,savedScale);
				Debug.Log("asdasd:- "+jsonInfo.serialized);
				mParser=(Saved3DParser)jsonInfo.ToJSON(JSON_HEADER);
			} catch (Exception e) {
				
				ErrorMsg.New ("JSON parsing", e.Message);
			}
			// The read starts even when the block above failed.
			wwwGetFile = new WWW ("file://" + Application.persistentDataPath + "/" + fileName);
			
			isDownloadActive = true;

		} else {
			// Wrapped in an array so the new file has the same array-under-header shape that
			// ParseSaved3D and GetSaved3DFile read back.
			jsonInfo[JSON_HEADER] = new JSON[]{new Saved3DParser(arType,targetName,bundleUrl,assetName,dllFileUrl,dllFileName,className,typeIndex,imageUrl,webUrl,animationName,position,localScale,rotation,savedScale)};
			//Create new file entry
			Write3DDetailsToFile(jsonInfo);
		}
	}
	private void Get3DDetailsFromFile ()
	{
		if (wwwGetFile != null) {
			// On a read error the pending record is dropped and nothing is written.
			if (wwwGetFile.error == null && wwwGetFile.isDone) {
				Debug.Log ("URL:-" + wwwGetFile.url + " ,Progress:- " + wwwGetFile.progress);
				Add3DDetailsToFile (wwwGetFile.text);
				wwwGetFile = null;
				isDownloadActive = false;
			} else if (wwwGetFile.error != null) {
				
				wwwGetFile = null;
				isDownloadActive = false;
			}
		}
	}
	private void Write3DDetailsToFile (JSON json)
	{
		try {
			Debug.Log("Writing :- "+ json.serialized);
			deviceSaved3DPath = Application.persistentDataPath + "/" + fileName;
			// Replaces the whole file with the UTF-8 text. A failed write is only logged.
			File.WriteAllBytes (deviceSaved3DPath, System.Text.Encoding.UTF8.GetBytes (json.serialized));
			
		} catch (Exception e) {
			Debug.Log ("Erro Writing JSON to File:- " + e.Message);
		}
	}
	private void Add3DDetailsToFile (String str3D)
	{
		isFoundDuplicate = false;
		
		ArrayList mySaved3D = ParseSaved3D (str3D);
		if (mySaved3D == null) {
			return;
		}
		// Duplicates are judged by target name alone. For example, with stored targets A and B and
		// a new B, nothing is added and the file is rewritten still holding A and B.
		foreach (object mySingle3D in mySaved3D) {
			Saved3DParser saved3D = (Saved3DParser)mySingle3D;
			if (saved3D.getTargetName ().Equals (mParser.getTargetName ())) {
				isFoundDuplicate = true;
				Debug.Log ("Duplicate Entry :" + saved3D.getTargetName ());
				break;
			} else {
				Debug.Log ("GOt this :" + saved3D.getTargetName ());
			}
			
		}
		if (!isFoundDuplicate) {
			Debug.Log ("Adding new Entry.");
			mySaved3D.Add (mParser);
		}
		// Copies the ArrayList into a typed array because toJSON takes Saved3DParser[].
		Saved3DParser[] tSaved3DArray = new Saved3DParser[mySaved3D.Count];
		mySaved3D.CopyTo (tSaved3DArray);
		JSON tJSON = Saved3DParser.toJSON (tSaved3DArray);
		Debug.Log("JSON dsfsdf :- "+ tJSON.serialized);
		Write3DDetailsToFile (tJSON);
	}
	/// <summary>
	/// The list holds the records to keep, not the ones removed. The file is replaced with exactly
	/// these, so an empty list would leave an empty array.
	/// </summary>
	public void DeleteSaved3DFromFile(ArrayList Saved3DParserArrayList){
		Saved3DParser[] tSaved3DArray = new Saved3DParser[Saved3DParserArrayList.Count];
		Saved3DParserArrayList.CopyTo (tSaved3DArray);
		JSON tJSON = Saved3DParser.toJSON (tSaved3DArray);
		Debug.Log("JSON DeleteSaved3DFromFile :- "+ tJSON.serialized);
		Write3DDetailsToFile (tJSON);
	}
	
	private ArrayList ParseSaved3D (String str)
	{
		ArrayList mySaved3D = new ArrayList ();
		Saved3DParser[] saved3DArray=null;
		try {
			// On a parse error no list comes back, and the caller leaves the record as it is.
			saved3DArray = Saved3DParser.Array (new JSON{serialized = str}.ToArray<JSON> (JSON_HEADER));
			
			foreach (Saved3DParser saved3D in saved3DArray) {
				mySaved3D.Add (saved3D);
			}
		} catch (Exception e) {
			ErrorMsg.New ("JSON parsing", e.Message);
			return null;
		}

		return mySaved3D;
		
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
