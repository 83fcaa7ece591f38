using UnityEngine;
using System;
public class ShowHide3DViewPanel : MonoBehaviour
{
	public GameObject ViewPanel;
	public GameObject main3DPanel;
	public GameObject threeDPanel;
	public bool showViewPanel = true;
	public string assetName;
	public string targetName;
	public  Vector3 position = new Vector3(0,0,0);
	public  Vector3 localScale= new Vector3(1,1,1);
	public  Quaternion rotation = new Quaternion(0,0,0,0);
	public  Vector3 savedScale= new Vector3(1,1,1);
	private WWW wwwThreeDLoad;
	private GameObject main3DObject;
	private bool is3DDownloadActive;
	private GameObject my3D;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (is3DDownloadActive) {
			Load3DObject ();
		}
		NGUITools.SetActive (ViewPanel, showViewPanel);
		NGUITools.SetActive (main3DPanel, !showViewPanel);
	}
	public void OnBackBtnClick(){
		showViewPanel=true;
		Destroy (threeDPanel);
	}
	public void SetViewPanelVisible (bool isVisible)
	{
		showViewPanel = isVisible;
	}
	public void Load3DObject (string AssetName, string TargetName,Vector3 Position, Vector3 Scale, Quaternion Rotation, Vector3 SavedScale)
	{
		assetName = AssetName;
		targetName = TargetName;
		position = Position;
		localScale = Scale;
		rotation = Rotation;
		savedScale = SavedScale;
		SetViewPanelVisible (false);
		setMain3DObject ();
		
	}

	private void setMain3DObject ()
	{
		try {
			if (CheckFileInPersistant (GenerateAssetName ())) {
				wwwThreeDLoad = null;
				wwwThreeDLoad = new WWW ("file://" + Application.persistentDataPath + "/" + GenerateAssetName ());
				is3DDownloadActive = true;
			} else {
				Debug.Log("Asset is reoved from memory!");
			}
		} catch (Exception e) {
			ErrorMsg.New ("Error", e.Message);
		}
	}

	
	private bool CheckFileInPersistant (string fileName)
	{
		string tPath = Application.persistentDataPath + "/" + fileName;
		if (System.IO.File.Exists (tPath)) {
			
			return true;
		}
		
		return false;		
	}
	

	private void Load3DObject ()
	{
		if (wwwThreeDLoad != null) {
			print ("3D Looading " + wwwThreeDLoad.progress);
			if (wwwThreeDLoad.error == null && wwwThreeDLoad.isDone) {
				AssetBundle tAssetBundle = wwwThreeDLoad.assetBundle;
				GameObject tGameObject = (GameObject)tAssetBundle.Load (assetName);
				threeDPanel = (GameObject)Instantiate (tGameObject);
				threeDPanel.transform.localScale=savedScale;
				threeDPanel.transform.position=position;
				threeDPanel.transform.rotation=rotation;
				MoveToLayer(threeDPanel.transform,8);
				threeDPanel.AddComponent<SwipeAndZoom>();
				tAssetBundle.Unload (false);
				is3DDownloadActive = false;
			} else if (wwwThreeDLoad.error != null) {
				is3DDownloadActive = false;
				ErrorMsg.New ("3D Load Error.", wwwThreeDLoad.error);
			}
		}
	}
	private void MoveToLayer(Transform root,int layer){
		root.gameObject.layer=layer;
		foreach (Transform child in root){
			MoveToLayer(child,layer);
		}
	}
	private string GenerateAssetName ()
	{
		string tGeneratedAssetName = null;
		if (assetName != null && assetName.Length > 0) {
			#if UNITY_IPHONE
			tGeneratedAssetName=targetName+".ios.unity3d";
			#elif UNITY_ANDROID
			tGeneratedAssetName=targetName+".android.unity3d";
			#endif
		}
		Debug.Log("generatedAssetName:- "+tGeneratedAssetName);
		return tGeneratedAssetName;
	}
}
