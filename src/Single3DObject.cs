using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
public class Single3DObject : MonoBehaviour
{

	public string targetName = string.Empty;
	public string name = string.Empty;
	public string bundleUrl = string.Empty;
	public string assetName = string.Empty;
	public string imageUrl = string.Empty;
	public  Vector3 position = new Vector3(0,0,0);
	public  Vector3 localScale= new Vector3(1,1,1);
	public  Quaternion rotation = new Quaternion(0,0,0,0);
	public  Vector3 savedScale= new Vector3(1,1,1);
	public GameObject CheckBox;
	public GameObject Background;
	public GameObject threeDTextureObject;
	public UILabel nameLabel;
	public int uniqueID;
	public string[] className;
	private WWW wwwFetchTexture;
	private bool isDownloadActive;
	private ShowHide3DViewPanel viewPanel;
	void Start ()
	{
		
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		InitSaved3D (uniqueID,targetName, name, bundleUrl, assetName, imageUrl,position,localScale,rotation,savedScale);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if (isDownloadActive) {
			DownloadTextureImage ();
		}
		NGUITools.SetActive(CheckBox,GlobalVariables.getInstance().getIsVideoCheckEnable());
		NGUITools.SetActive(Background,GlobalVariables.getInstance().getIsVideoCheckEnable());
	
	}
	void Awake ()
	{
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	private void OnClick ()
	{

		if (GlobalVariables.getInstance().getIsVideoCheckEnable()) {
			
			Debug.Log("Edit mode ON");
			
		} else {
			setMain3DObject ();
		}
	}
	private void setMain3DObject ()
	{
		ShowHide3DViewPanel tViewPanel = (ShowHide3DViewPanel)FindObjectOfType (typeof(ShowHide3DViewPanel));
		if (tViewPanel != null ) {
			if( assetName != null&&
				assetName.Length > 0){
				tViewPanel.Load3DObject (assetName, targetName,position,localScale,rotation,savedScale);
			}
		}

	}
	private string GenerateAssetName ()
	{
		string tGeneratedAssetName = null;
		if (assetName != null && assetName.Length > 0) {
			#if UNITY_IPHONE
			tGeneratedAssetName=targetName+".ios.unity3d";
			#elif UNITY_ANDROID
			tGeneratedAssetName = targetName + ".android.unity3d";
			#endif
			
		}
		Debug.Log("generatedAssetName:- "+tGeneratedAssetName);
		return tGeneratedAssetName;
	}

	private void DownloadTextureImage ()
	{
		
		if (wwwFetchTexture != null) {
			if (wwwFetchTexture.error == null && wwwFetchTexture.isDone) {
				Debug.Log ("URL:-" + wwwFetchTexture.url + " ,Progress:- " + wwwFetchTexture.progress);
				var bgTex = new Texture2D (96, 96, TextureFormat.RGBA32, false);
				wwwFetchTexture.LoadImageIntoTexture (bgTex);
				set3DImage (bgTex);
				File.WriteAllBytes (Application.persistentDataPath + "/" + targetName + ".png", wwwFetchTexture.bytes);
				wwwFetchTexture = null;
				isDownloadActive = false;
			} else if (wwwFetchTexture.error != null) {
				wwwFetchTexture = null;
				isDownloadActive = false;
			}
		}
	}
	private void set3DImage (Texture2D texture)
	{
		UITexture t3DImage = threeDTextureObject.GetComponent<UITexture> ();
		t3DImage.mainTexture = texture;
	}
	
	private void set3DImageUrl (string textureUrl)
	{
		if (!textureUrl.Equals (string.Empty)) {

			if (!isDownloadActive) {
				if (!CheckFileInPersistant (targetName + ".png")) {
					wwwFetchTexture = new WWW (textureUrl);
					isDownloadActive = true;
				} else {
					wwwFetchTexture = new WWW ("file://" + Application.persistentDataPath + "/" + targetName + ".png");
					isDownloadActive = true;
				}
			}
		}
	}

	private bool CheckFileInPersistant (string fileName)
	{
		
		if (File.Exists (Application.persistentDataPath + "/" + fileName)) {
			return true;
		}
		
		return false;
	}
	private void Add3DToDeleteList ()
	{
		if (!GlobalVariables.getInstance().GetSaved3D().Exists(x => x == uniqueID)) {
			GlobalVariables.getInstance().GetSaved3D().Add(uniqueID);
		}
		
		Debug.Log ("ADD List Size= " + GlobalVariables.getInstance().GetSaved3D().Count + ", Instance ID= " + uniqueID);
	}
	
	private void Remove3DFromDeleteList ()
	{
		if (GlobalVariables.getInstance().GetSaved3D().Exists(x => x == uniqueID)) {
			GlobalVariables.getInstance().GetSaved3D().Remove(uniqueID);
		}
		Debug.Log ("DEL List Size= " +GlobalVariables.getInstance().GetSaved3D().Count + ", Instance ID= " + uniqueID);
	}
	public void ClickedToggleButton ()
	{
		UIToggle tToggle = CheckBox.GetComponent<UIToggle> ();
		Debug.Log ("CheckBox Checked " + tToggle.value);
		if (tToggle.value) {
			
			Add3DToDeleteList ();
		} else {
			
			Remove3DFromDeleteList();
		}
	}
	public string GetTargetName(){
		return targetName;
	}
	public string GetClientName(){
		return name;
	}
	public string GetBundleUrl(){
		return bundleUrl;
	}
	public string GetAssetName(){
		return assetName;
	}
	public string GetImageUrl(){
		return imageUrl;
	}
	public Vector3 GetPosition(){
		return position;
	}
	public Vector3 GetScale(){
		return localScale;
	}
	public Vector3 GetSavedScale(){
		return savedScale;
	}
	public Quaternion GetRotation(){
		return rotation;
	}
	public string[] GetClassName(){
		return className;
	}
	public void InitSaved3D (int Id, string TargetName, string Name, string BundleUrl, string AssetName, string ImageUrl,Vector3 Position,Vector3 Scale, Quaternion Rotation, Vector3 SavedScale)
	{
		uniqueID = Id;
		targetName = TargetName;
		name = Name;
		
		bundleUrl = BundleUrl;
		assetName = AssetName;
		imageUrl = ImageUrl;
		position = Position;
		localScale = Scale;
		rotation = Rotation;
		savedScale=SavedScale;
		nameLabel.text = name;
		set3DImageUrl (imageUrl);
	}
}
