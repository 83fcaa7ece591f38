using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Downloads the word filter list, writes it to persistentDataPath, then loads the AR scene (also
/// when the download or the write fails).
/// </summary>
public class LoadTextFile : MonoBehaviour {

	private float waitBeforeSwitch = 3f;
	private WWW wwwGetAdminFile;
	private bool isDownloadActive;
	
	public string applicationAdminDetails = "http://203.0.113.10/unityData/DorretecShowcase/AR/TextAR/DorretecFilterList.lst";

	// Use this for initialization
void Start () 
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		// The part of the Unity version before the first dot is parsed as the major version.
		if (Application.platform ==  RuntimePlatform.Android && int.Parse(Application.unityVersion.Split('.')[0]) >= 4)
		{
			// Android waits 3.5 seconds before the request starts.
			StartCoroutine(WaitIfAndroidOS(3.5f));
		}
		else
			GetAdminDetails();
	}
	
	
	// Update is called once per frame
void Update () 
	{
		if (isDownloadActive) 
		{
			DownloadAdminDetails();
		}
	}
	
	void Awake()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
void 
		GetAdminDetails()
	{
		wwwGetAdminFile = new WWW (applicationAdminDetails);
		isDownloadActive = true;
	}
	
	
	//For Android OS
IEnumerator 
		WaitIfAndroidOS (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		GetAdminDetails();
	}
	
void 
		DownloadAdminDetails()
	{
		if(wwwGetAdminFile != null)
		{
			if (wwwGetAdminFile.error == null && wwwGetAdminFile.isDone) 
			{	 
				Debug.Log ("URL:-" + wwwGetAdminFile.url + " ,Progress:- " + wwwGetAdminFile.progress);
				SaveTextToFile(wwwGetAdminFile.text);
				wwwGetAdminFile = null;
				isDownloadActive = false;
			} 
			else if (wwwGetAdminFile.error != null)
			{
				Debug.Log("Download Error:- " + wwwGetAdminFile.error);
				wwwGetAdminFile = null;
				isDownloadActive = false;
				LoadScrollView();
			}
		}
	}
	

	
	private void 
		LoadScrollView()
	{
		Application.LoadLevel("DorretecCloud");
	}

	private void
		SaveTextToFile(string strData)
	{
		
		try{
			
			// Written to persistentDataPath, the one folder a device lets the app write. A failure
			// is only logged; the scene loads either way.
			System.IO.File.WriteAllText(
				Application.persistentDataPath + "/DorretecFilterList.lst", strData);
		}
		catch(System.Exception e){
			Debug.Log("Writing file Error:- "+e.Message);
		}
		LoadScrollView();
		
	}

	
	
	bool 
		CheckFileInPersistant()
	{
		string pathString = Application.persistentDataPath + "/DorretecFilterList.lst";
		
		if(System.IO.File.Exists(pathString))
		{
			Debug.Log("File contents:- "+System.IO.File.ReadAllText(pathString));
			return true;
		}
		return false;	
		
	}
	
}
