using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Downloads the word filter list, writes it to the QCAR streaming folder, then loads the AR scene.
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
		// The first character of the Unity version is parsed as the major version, so a version of
		// 10 or above reads as 1.
		if (Application.platform ==  RuntimePlatform.Android && int.Parse(Application.unityVersion.Substring(0,1)) >= 4)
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
				wwwGetAdminFile = null;
				isDownloadActive = false;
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
			
			// This is a relative project path, so it resolves against the current working
			// directory. A failure is only logged, and the scene load is skipped.
			System.IO.File.WriteAllText(
				"Assets/StreamingAssets/QCAR/DorretecFilterList.lst", strData);
			
			LoadScrollView();
		}
		catch(System.Exception e){
			Debug.Log("Writing file Error:- "+e.Message);
		}
		
	}

	
	
	bool 
		CheckFileInPersistant()
	{
		string pathString = "Assets/StreamingAssets/QCAR/DorretecFilterList.lst";
		
		if(System.IO.File.Exists(pathString))
		{
			Debug.Log("File contents:- "+System.IO.File.ReadAllText(pathString));
			return true;
		}
		return false;	
		
	}
	
}
