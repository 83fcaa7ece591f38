/*
 * Drives one entry in a client catalogue list. It shows the client's name and fetches its logo,
 * either from the web or from a cached file in persistentDataPath. On click it hands the client's
 * keys and target URL to the shared GlobalVariableInterScene and then loads the DorretecCloud
 * scene. setClientDetails fills every field and starts the logo request, and Update then polls the
 * pending WWW requests each frame through the isDownloadActive and isSplashDownoadActive flags.
 * With the theme enabled, a click first downloads a splash image, and only when that request ends
 * is mChangeLevel set, which the next Update turns into the scene load.
 */
using UnityEngine;


public class ClientCatalogueSelection : MonoBehaviour
{
	
	public UILabel clientNameObj;
	public GameObject clientLogoObj;
	public string textureUrl;
	private WWW wwwFetchTexture;
	private bool isDownloadActive;
	private bool isWaitspinnerVisible;
	
	public string accessKey = string.Empty;
	public string privateKey = string.Empty;
	private bool mChangeLevel;
	private GameObject currentWaitSpinner;
	public string clientNameString = "Undefined";
	public GameObject waitSpinner;
	
	public bool enableMyTheme;
	public string androidPortrait = string.Empty;
	public string ipadPortrait =string.Empty;
	public string iphonePortrait = string.Empty;
	
	private string fileName = "splashScreen";
	private string deviceSplashScreenPath;
	private WWW wwwFetchSplashScreen;
	private bool isSplashDownoadActive;
	
	public string  targetUrl = string.Empty;
	public string version;


	public GameObject Loadinglabel;
	private GlobalVariableInterScene globalVariableInterScene;


	// Use this for initialization
void 
		Start ()
	{
		
		// The lookup may find nothing; globalVariableInterScene then stays null and OnClick only
		// logs an error.
		GameObject globalVariableGameObject = GameObject.Find("GlobalVariableGameObject");
		if(globalVariableGameObject != null)
		{
			globalVariableInterScene = globalVariableGameObject.GetComponent<GlobalVariableInterScene>();
		}
		deviceSplashScreenPath = Application.persistentDataPath +"/"+fileName;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		// Runs with the serialized field values, so an instance cloned from a prefab whose fields
		// were filled earlier starts its own logo request here.
		setClientDetails (accessKey, privateKey, clientNameString,textureUrl, enableMyTheme,androidPortrait, ipadPortrait, iphonePortrait, targetUrl, version );
	}
	
	
void 
		Update ()
	{
		// Each download flag is cleared by its poll method once the request finishes or fails;
		// mChangeLevel is reset right after the load call so the scene is requested once.
		if (isDownloadActive) 
		{
			DownloadTextureImage();
		}
		if(mChangeLevel == true)
		{
			LoadARScene();
			mChangeLevel = false;
		}
		if(isSplashDownoadActive)
		{
			DownloadSplashImage();
		}
	}
	
void 
	OnClick()
	{
		Debug.Log("Clicked:- "+clientNameString);
		if(globalVariableInterScene != null)
		{
			// Both keys must be non-empty, and the spinner must be assigned; otherwise nothing
			// beyond a log or an error message happens.
			if(!accessKey.Equals(string.Empty) && !privateKey.Equals(string.Empty))
			{
				Debug.Log("Enter If");
				if(waitSpinner != null)
				{
					ShowHideObject(waitSpinner, true);
					// SetClientTheme only arranges the load, either now through mChangeLevel or
					// after the splash download, so the shared values set next are in place before
					// Update starts loading the scene.
					SetClientTheme();
					SetGlobalVariableInterScene();
				}
				else
					Debug.Log("Spinner not found :(");
			}
			else
				ErrorMsg.New("Loading AR Error", "Error Loading Credentials.");
			
		}
		else
		{
			Debug.Log("Error Loading Catalogue");
		}
		
		
		
	}
	
	void Awake()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void 
	SetGlobalVariableInterScene()
	{
		globalVariableInterScene.setIsDefaultARActive(false);
		globalVariableInterScene.setARHeaderText(clientNameString);
		globalVariableInterScene.setAccessKey(accessKey);
		globalVariableInterScene.setSecreteKey(privateKey);
		globalVariableInterScene.setTargetUrl(targetUrl);
		
	}


	
	private void 
		SetClientTheme()
	{
		if(enableMyTheme)
		{
			// In this branch the first argument, !enableMyTheme, is always false, while the else
			// branch passes true with empty strings.
			SplashScreenFileOperation.getInstance().WriteDetailsToFile(!enableMyTheme, clientNameString, accessKey, privateKey);
			
			GetSplashScreenURL();
		}
		else
		{
			SplashScreenFileOperation.getInstance().WriteDetailsToFile(true, string.Empty, string.Empty, string.Empty);
			mChangeLevel = true;
		}
	}
	
	
	
void 
	GetSplashScreenURL()
	{
		// Only the androidPortrait URL is requested.
		wwwFetchSplashScreen = new WWW (androidPortrait);
		isSplashDownoadActive = true;
	}
	
void 
	DownloadSplashImage()
	{
		if(wwwFetchSplashScreen != null)
		{
			// While the request is still running with no error, neither branch matches and the
			// next frame polls again.
			if (wwwFetchSplashScreen.error == null && wwwFetchSplashScreen.isDone) 
			{	 
				Debug.Log ("URL:-" + wwwFetchSplashScreen.url + " ,Progress:- " + wwwFetchSplashScreen.progress);
				
				try 
				{	string pathString = PersistentFilePath("splashscreen_"+clientNameString);
					if (pathString == null)
						throw new System.IO.IOException("Invalid splash screen file name: " + clientNameString);
					System.IO.File.WriteAllBytes (pathString, wwwFetchSplashScreen.bytes);
					
					
				} catch (System.Exception e)
				{
					SplashScreenFileOperation.getInstance().WriteDetailsToFile(true, string.Empty, string.Empty, string.Empty);
					Debug.Log ("JSON parsing Error:- " + e.Message);
				}
				
				wwwFetchSplashScreen = null;
				isSplashDownoadActive = false;
				
				// Set on success and on a write failure alike, so the scene loads either way.
				mChangeLevel = true;
				
			} 
			else if (wwwFetchSplashScreen.error != null)
			{
				Debug.Log("JSON parsing Error:- "+wwwFetchSplashScreen.error);
				SplashScreenFileOperation.getInstance().WriteDetailsToFile(true, string.Empty, string.Empty, string.Empty);
				wwwFetchSplashScreen = null;
				isSplashDownoadActive = false;
				mChangeLevel = true;
				
			}
		}			
	}
	
	
void 
		DownloadTextureImage()
	{
		if(wwwFetchTexture != null)
		{
			if (wwwFetchTexture.error == null && wwwFetchTexture.isDone) 
			{	 
				Debug.Log ("URL:-" + wwwFetchTexture.url + " ,Progress:- " + wwwFetchTexture.progress);
				// LoadImageIntoTexture replaces the 96 by 96 starting size with the image's own
				// size.
				Texture2D clientLogoTexture= new Texture2D (96, 96, TextureFormat.RGBA32, false);
				wwwFetchTexture.LoadImageIntoTexture (clientLogoTexture);
				setClientTexture (clientLogoTexture);
				
				// Example: name "Acme Corp" with version 7 is stored as AcmeCorp7, the name
				// CheckFileInPersistant and setClientLogo look for. The bytes are written back
				// even when they were just read from that cached file.
				string logoPath = PersistentFilePath(clientNameString.Replace( " ", string.Empty )+version);
				if (logoPath != null)
					System.IO.File.WriteAllBytes (logoPath, wwwFetchTexture.bytes);
				else
					Debug.Log("Invalid logo file name: " + clientNameString);
				
				wwwFetchTexture = null;
				isDownloadActive = false;
				
			} 
			else if (wwwFetchTexture.error != null)
			{
				// On error the logo and Loadinglabel stay as they are, since setClientTexture is
				// not called.
				wwwFetchTexture = null;
				isDownloadActive = false;
			}
		}
	}
	
void 
		LoadARScene()
	{
		Application.LoadLevelAsync ("DorretecCloud");
		
		
	}
	
	private void ShowHideObject(GameObject spinnerPrefab, bool isSetAcivate)
	{
		
		
		if(spinnerPrefab != null)
		{
			currentWaitSpinner = (GameObject)Instantiate(spinnerPrefab);
		}
	}
	
	bool 
		CheckFileInPersistant()
	{
		
		bool isLogoCached = false;
		// version must be an integer string, since it is parsed before the try block; the previous
		// version is one less, so 7 gives 6.
		int previousVersion = int.Parse(version);
		previousVersion = previousVersion -1;
		
		try
		{
			string previousPath = PersistentFilePath(clientNameString.Replace( " ", string.Empty ) + previousVersion.ToString());
			bool exist = previousPath != null && System.IO.File.Exists (previousPath);
			// Finding the previous version's file deletes it and returns false, so the logo is
			// downloaded again from its URL even if the current file also exists.
			if (exist )
			{	
				System.IO.File.Delete( previousPath);
				return false;	
			}
			
			string currentPath = PersistentFilePath(clientNameString.Replace( " ", string.Empty ) + version);
			exist = currentPath != null && System.IO.File.Exists (currentPath);
			
			if(exist)
			{
				isLogoCached = true;
			}
			
			return isLogoCached;
		}catch(System.Exception e)
		{
			// Any file-system error counts as not cached, which leads to a fresh download.
			Debug.Log("Error File check: "+e);
			return 	false;					
		}
		
	}
	
	private string PersistentFilePath(string name)
	{
		// Resolving both paths with GetFullPath folds away segments such as .., so the prefix test
		// sees where the file really lands.
		string basePath = System.IO.Path.GetFullPath(Application.persistentDataPath);
		string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, name));
		// The trailing separator stops a sibling folder whose name merely begins with the base
		// name from passing. Example: base /data/app and name ../x resolve to /data/x, which lacks
		// the prefix /data/app/, so null is returned.
		string prefix = basePath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
		if (!fullPath.StartsWith(prefix, System.StringComparison.Ordinal))
			return null;
		return fullPath;
	}
	
	public void 
		setClientName(string strName) 
	{	
		clientNameObj.text=strName;	
		
	}
	
	public void 
		setClientLogo (string textureUrl)
	{
		// Nothing is requested when either the URL or the client name is empty, and the logo then
		// stays unset.
		if (!textureUrl.Equals (string.Empty) && !clientNameString.Equals (string.Empty))
		{
			if(!CheckFileInPersistant())
			{
				wwwFetchTexture = new WWW (textureUrl);
				isDownloadActive = true;
			}
			else
			{
				wwwFetchTexture = new WWW ("file://"+ Application.persistentDataPath+ "/" + clientNameString.Replace( " ", string.Empty ) + version);
				isDownloadActive = true;
			}
			
		}
	}
	
	public void
		setAccessKey(string key)
	{
		accessKey = key;
	}
	
	public void 
		setPrivateKey(string key)
	{
		privateKey = key;
	}
	
	public void
		setEnableTheme(bool flag)
	{
		enableMyTheme = flag;
	}
	
	public void
		setAndroidPortrait(string strUrl)
	{	
		androidPortrait = strUrl;
	}
	
	public void
		setIpadPortrait(string strUrl)
	{	
		ipadPortrait = strUrl;
	}
	
	public void
		setIphonePortrait(string strUrl)
	{	
		iphonePortrait = strUrl;
	}
	
	public void
		setTargetUrl(string strUrl)
	{
		targetUrl = strUrl;	
	}
	
	
	public void setClientTexture (Texture2D texture)
	{
		// clientLogoObj must carry a UITexture. Hiding Loadinglabel marks the logo as shown.
		UITexture drawTexture = clientLogoObj.GetComponent<UITexture>();
		drawTexture.mainTexture = texture;
		
		NGUITools.SetActive(Loadinglabel, false);
	}
		
	public void
		setClientDetails(string strAccessKey, string strPrivateKey, string strName, string strTextureUrl, bool boolEnableMyTheme, string strAndroidPortrait, string strIpadPortrait, string strIphonePortrait, string strTargetUrl, string strVersion)
	{
		// The fields are assigned before setClientLogo runs because it reads clientNameString and
		// version.
		accessKey = strAccessKey;
		privateKey = strPrivateKey;	
		clientNameString = strName;
		textureUrl = strTextureUrl;
		enableMyTheme = boolEnableMyTheme;
		androidPortrait = strAndroidPortrait;
		ipadPortrait =strIpadPortrait;
		iphonePortrait = strIphonePortrait;
		targetUrl = strTargetUrl;
		version = strVersion;
		Debug.Log("Access Key:- "+accessKey+" ,Private:- ****, client Name:- "+clientNameString+" ,textureUrll:- "+strTextureUrl+"\n, EnableTheme:- "+enableMyTheme+", Android:- "+ androidPortrait+", Ipad:- "+ipadPortrait+", Iphone:- "+ iphonePortrait +"\n, TargetUrl:-"+targetUrl+", Version:- "+version);
		setClientName(strName);
		setClientLogo(strTextureUrl);
		setAccessKey(strAccessKey);
		setPrivateKey(strPrivateKey);
		setEnableTheme(boolEnableMyTheme);
		setAndroidPortrait(strAndroidPortrait);
		setIpadPortrait(strIpadPortrait);
		setIphonePortrait(strIphonePortrait);
	}
}
