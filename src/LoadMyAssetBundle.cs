/*
 * Fetches one asset bundle and instantiates one asset from it. On start the platform suffix is
 * added to the URL and a same-named file is looked for in persistent storage; if it is missing,
 * the bundle is downloaded, written to that file and used, otherwise the stored copy is read
 * through a file URL. Both paths share the www field, which Update polls to show progress, and
 * both end in AddAssetToProject, which hides the progress panel.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class LoadMyAssetBundle : MonoBehaviour
{
	private WWW www;
	
	public UILabel PercentLabel;
	public GameObject labelUIPanel;
	
	public string BundleURL = "http://assets.example/videos/bundles/chopper";
	public string AssetName = "chopper";
	private string filenameInPersistentDataPath;
	
	public int version = 1;
	
	public Vector3 pos = new Vector3 (0, 0, 0);
	public Quaternion rot = Quaternion.identity;
	
	void Start ()
	{
		Caching.CleanCache();
		
		if (AssetName!=null && AssetName.Length>0 && BundleURL!=null && BundleURL.Length>0 ) {
			NGUITools.SetActive(labelUIPanel, true);
			
			BundleURL = BundleURL + ".android.unity3d";
			
			// For AssetName chopper the stored copy is persistentDataPath/chopper.android.unity3d,
			// matching the suffix just appended to BundleURL.
			filenameInPersistentDataPath = Application.persistentDataPath  + "/" + AssetName + ".android.unity3d";//this means /data/data/com.whateverpackagename.game/persistentdata/Audio/s1.wav
		
			if(!CheckFileInPersistant())
			{	
				StartCoroutine(load(BundleURL, version));
			}else{
				StartCoroutine(GetAssetBundleFromStorage());
			}
		}
	}
	
	
	
	private bool CheckFileInPersistant(){
		if(filenameInPersistentDataPath!=null && File.Exists(filenameInPersistentDataPath))
		{
			return true;
		}
		
		return false;
	}
	
	
	void Update(){
		if(www == null)
		{
			return;
		}
		
		// progress runs from 0 to 1, so 0.374 becomes 37 after the cast truncates; once the
		// request has finished, the label keeps showing 100%.
		int progress = (int) (www.progress*100);
		
		PercentLabel.text = progress+"%";
		
	}
	
	IEnumerator load (string url, int version)
	{
		while(!Caching.ready){
			yield return null;
		}		
		Debug.Log("URL"+url);
		
		www = new WWW(url);	
		
		yield return www;
		Debug.Log("Loaded ");
		// handle errors here
    	if(www.error != null)     
		{
           throw new Exception("WWW download had an error: " + www.error);
     	}//if
		
		try{
			using (FileStream oFile  = new FileStream(filenameInPersistentDataPath, FileMode.Create))
			{
				oFile.Write (www.bytes, 0, www.bytes.Length);
			}
			
			Debug.Log (" File write Success");	
		}catch(Exception e)
		{
			Debug.Log("Error File write "+e);
			// A partial file would be loaded later as the cached bundle.
			File.Delete(filenameInPersistentDataPath);
		}
		
		AddAssetToProject(www.assetBundle);		
			
		
	}//End Of Coroutine
	
    IEnumerator GetAssetBundleFromStorage ()
	{
		while(!Caching.ready){
			yield return null;
		}	
		Debug.Log("file://"+filenameInPersistentDataPath);
		
		www = new WWW("file://"+filenameInPersistentDataPath);
		
		yield return www;
		Debug.Log("Loaded from Local Path");
		if(www.error!=null)
    	{
        	throw new Exception("WWW download had an error: " + www.error);
     	}
    	if (www.isDone) {
      		if(www.bytes.Length>0)
			{
        		AddAssetToProject(www.assetBundle);
			}
      	}
		
	}//End of getassetbundlefromstorage
	
	
	void AddAssetToProject(AssetBundle assetBundle)
	{
		// The asset named AssetName is cloned at pos and rot; the bundle itself is not unloaded
		// here.
		Instantiate(assetBundle.Load(AssetName), pos,rot);
		
		NGUITools.SetActive(labelUIPanel, false);
	}
		
	
}
