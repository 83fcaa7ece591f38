/*
 * Chooses the splash image, fetches the admin settings and then opens the next scene. Start builds
 * the file paths and, through a zero-second WaitIfAndroidOS coroutine, calls SetClientTheme. If a
 * saved splash JSON file exists in persistentDataPath it is read with WWW; otherwise the admin
 * download starts directly. A saved file either goes straight to the admin download or first loads
 * a client-named splash image from disk. Update polls each active request through its own flag,
 * and a parsed admin response starts WaitForScreenShot, which loads the next scene after
 * waitBeforeSwitch seconds.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
public class SplashScreenManager : MonoBehaviour
{
	/// <summary>
	/// The top-level key under which the splash JSON is parsed.
	/// </summary>
	private const string JSON_HEADER = "splashScreenDetails";

	public bool DebugMode;

	/// <summary>
	/// Replaces applicationAdminDetails as the admin URL only when DebugMode is set.
	/// </summary>
	public string DebugAdminDetails = string.Empty;

	private string dictionaryDetails = string.Empty;

	public string applicationAdminDetails = string.Empty;

	private string fileName = "splashScreen";

	private string deviceSplashScreenPath;

	/// <summary>
	/// Holds only a prefix; ReadSplashScreen appends the client name to form the image file path.
	/// </summary>
	private string deviceSplashScreenImagePath;

	public Texture2D PortraitTextureAndroid;

	public Texture2D PortraitTextureIPad;

	public Texture2D PortraitTextureIPhone;

	private float waitBeforeSwitch = 3f;

	private bool isDownloadActive;

	private WWW wwwGetSplashScreenFile;

	private WWW wwwGetSplashScreenImg;

	private bool isDictDownloadActive;

	private WWW wwwDictionaryFile;

	private bool isAdminDownloadActive;

	private bool isSplashImgDownloadActive;

	private WWW wwwGetAdminFile;

	public GameObject GlobalVariableGameObject;

	private GlobalVariableInterScene globalVariableInterScene;

	public GameObject ErrorPanel;

	public UITexture backgroundTexture;

	/// <summary>
	/// Drives ErrorPanel's visibility each frame; it is raised on an admin download error and
	/// cleared by TryAgain.
	/// </summary>
	private bool showError;

	public SplashScreenManager()
	{
	}

	private void Start()
	{
		if (DebugMode)
		{
			// Has to run before any request, because GetAdminDetails reads
			// applicationAdminDetails.
			this.applicationAdminDetails = this.DebugAdminDetails;
		}
		this.deviceSplashScreenPath = Application.persistentDataPath + "/" + this.fileName;
		this.deviceSplashScreenImagePath = Application.persistentDataPath + "/splashscreen_";
		// GlobalVariableGameObject must be assigned, since GetComponent is called on it directly.
		this.globalVariableInterScene = this.GlobalVariableGameObject.GetComponent<GlobalVariableInterScene>();
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		// A zero-second wait still moves SetClientTheme out of Start and into a later frame.
		base.StartCoroutine(this.WaitIfAndroidOS(0f));
	}

	private void OnGUI()
	{
		if (this.DebugMode)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Label("DEBUG MODE", new GUILayoutOption[]
			{
				GUILayout.MaxWidth(150f)
			});
			GUILayout.EndHorizontal();
		}
	}

	private void Update()
	{
		// Reassigned every frame, so a texture later loaded into PortraitTextureAndroid shows on
		// the next frame.
		this.backgroundTexture.mainTexture = this.PortraitTextureAndroid;
		NGUITools.SetActive(this.ErrorPanel, this.showError);
		// The flags are independent, so more than one request can be polled in the same frame.
		if (this.isDownloadActive)
		{
			this.GetSplashScreenDetailsFromFile();
		}
		if (this.isDictDownloadActive)
		{
			this.DownloadDictionaryDetails();
		}
		if (this.isAdminDownloadActive)
		{
			this.DownloadAdminDetails();
		}
		if (this.isSplashImgDownloadActive)
		{
			this.DownloadSplashScreenImage();
		}
	}

	private void Awake()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	private void GetSplashScreenDetailsFromFile()
	{
		if (this.wwwGetSplashScreenFile != null)
		{
			if (this.wwwGetSplashScreenFile.error == null && this.wwwGetSplashScreenFile.isDone)
			{
				Debug.Log(string.Concat(new string[]
				{
					"URL:-",
					this.wwwGetSplashScreenFile.url,
					" ,Progress:- ",
					this.wwwGetSplashScreenFile.progress.ToString()
				}));
				this.ReadSplashScreen(this.wwwGetSplashScreenFile.text);
				this.wwwGetSplashScreenFile = null;
				this.isDownloadActive = false;
			}
			else if (this.wwwGetSplashScreenFile.error != null)
			{
				// A read error ends the chain here: this branch starts no admin download.
				this.wwwGetSplashScreenFile = null;
				this.isDownloadActive = false;
			}
		}
	}

	private void ReadSplashScreen(string strText)
	{
		JSON json = new JSON();
		json.serialized = strText;
		Debug.Log("ReadSplashScreen DATA length:- " + (json.serialized != null ? json.serialized.Length : 0));
		AppConstantsParser appConstantsParser = (AppConstantsParser)json.ToJSON(JSON_HEADER);
		// A default theme skips the client image and goes straight to the admin download.
		if (appConstantsParser.getIsDefault())
		{
			this.GetAdminDetails();
			return;
		}
		// A non-default file with an empty client name starts no further request.
		if (!appConstantsParser.getCurrentClientName().Equals(string.Empty))
		{
			// Both keys must be non-empty before any of the four global values changes; otherwise
			// only the image load goes ahead.
			if (!appConstantsParser.getAccessKey().Equals(string.Empty) && !appConstantsParser.getSecreteKey().Equals(string.Empty))
			{
				GlobalVariables.getInstance().setIsDefaultARActive(false);
				GlobalVariables.getInstance().setAccessKey(appConstantsParser.getAccessKey());
				GlobalVariables.getInstance().setSecreteKey(appConstantsParser.getSecreteKey());
				GlobalVariables.getInstance().setARHeaderText(appConstantsParser.getCurrentClientName());
			}
			this.wwwGetSplashScreenImg = new WWW("file://" + this.deviceSplashScreenImagePath + appConstantsParser.getCurrentClientName());
			this.isSplashImgDownloadActive = true;
		}
	}

	private void SetClientTheme()
	{
		if (this.CheckFileInPersistant())
		{
			this.wwwGetSplashScreenFile = new WWW("file://" + this.deviceSplashScreenPath);
			this.isDownloadActive = true;
		}
		else
		{
			Debug.Log("Splash File not found");
			this.GetAdminDetails();
		}
	}

	private bool CheckFileInPersistant()
	{
		return File.Exists(this.deviceSplashScreenPath);
	}

	private void LoadARScene()
	{
		// CheckHelpViewed as shown returns true, so the first scene is the one loaded.
		if (this.CheckHelpViewed())
		{
			Application.LoadLevel("DorretecCloud");
		}
		else
		{
			Application.LoadLevel("Help");
		}
	}

	private void DownloadSplashScreenImage()
	{
		if (this.wwwGetSplashScreenImg != null)
		{
			if (this.wwwGetSplashScreenImg.error == null && this.wwwGetSplashScreenImg.isDone)
			{
				Debug.Log(string.Concat(new string[]
				{
					"URL:-",
					this.wwwGetSplashScreenImg.url,
					" ,Progress:- ",
					this.wwwGetSplashScreenImg.progress.ToString()
				}));
				// The 96 by 96 size is only a starting point; LoadImageIntoTexture resizes the
				// texture to match the image it decodes.
				Texture2D splashTexture = new Texture2D(96, 96, TextureFormat.RGBA32, false);
				this.wwwGetSplashScreenImg.LoadImageIntoTexture(splashTexture);
				this.PortraitTextureAndroid = splashTexture;
				// Success and failure both continue to the admin download; a missing image only
				// leaves the assigned texture in place.
				this.GetAdminDetails();
				this.wwwGetSplashScreenImg = null;
				this.isSplashImgDownloadActive = false;
			}
			else if (this.wwwGetSplashScreenImg.error != null)
			{
				this.wwwGetSplashScreenImg = null;
				this.isSplashImgDownloadActive = false;
				this.GetAdminDetails();
			}
		}
	}

	private bool CheckHelpViewed()
	{
		return true;
	}

	private void GetDictionaryDetails()
	{
		this.wwwDictionaryFile = new WWW(this.dictionaryDetails);
		this.isDictDownloadActive = true;
	}

	private IEnumerator WaitIfAndroidOS(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.SetClientTheme();
		yield break;
	}

	private void DownloadDictionaryDetails()
	{
		if (this.wwwDictionaryFile != null)
		{
			if (this.wwwDictionaryFile.error == null && this.wwwDictionaryFile.isDone)
			{
				Debug.Log(string.Concat(new string[]
				{
					"URL:-",
					this.wwwDictionaryFile.url,
					" ,Progress:- ",
					this.wwwDictionaryFile.progress.ToString()
				}));
				// If WriteAllText throws, SaveTextToFile's catch only logs, and no scene switch is
				// started.
				this.SaveTextToFile(this.wwwDictionaryFile.text);
				this.wwwDictionaryFile = null;
				this.isDictDownloadActive = false;
			}
			else if (this.wwwDictionaryFile.error != null)
			{
				this.wwwDictionaryFile = null;
				this.isDictDownloadActive = false;
			}
		}
	}

	private void SaveTextToFile(string strData)
	{
		string filterListName = "DorretecFilterList.lst";
		try
		{
			string filterListPath = Application.persistentDataPath + "/" + filterListName;
			Debug.Log("Persistant Path:- " + filterListPath);
			File.WriteAllText(filterListPath, strData);
			base.StartCoroutine("WaitForScreenShot");
		}
		catch (Exception ex)
		{
			Debug.Log("Writing file Error:- " + ex.Message);
		}
	}

	private void GetAdminDetails()
	{
		this.wwwGetAdminFile = new WWW(this.applicationAdminDetails);
		this.isAdminDownloadActive = true;
	}

	private void DownloadAdminDetails()
	{
		if (this.wwwGetAdminFile != null)
		{
			if (this.wwwGetAdminFile.error == null && this.wwwGetAdminFile.isDone)
			{
				Debug.Log(string.Concat(new string[]
				{
					"URL:-",
					this.wwwGetAdminFile.url,
					" ,Progress:- ",
					this.wwwGetAdminFile.progress.ToString()
				}));
				this.ParseAdmin(this.wwwGetAdminFile.text);
				this.wwwGetAdminFile = null;
				this.isAdminDownloadActive = false;
			}
			else if (this.wwwGetAdminFile.error != null)
			{
				this.wwwGetAdminFile = null;
				this.isAdminDownloadActive = false;
				// This is the only path that shows the error panel; TryAgain is the way back.
				this.showError = true;
			}
		}
	}

	/// <summary>
	/// Hides the error panel and sends a fresh admin request.
	/// </summary>
	public void TryAgain()
	{
		this.showError = false;
		this.GetAdminDetails();
	}

	private void ParseAdmin(string str)
	{
		// Exceptions from SetAdminDetails, such as int.Parse rejecting the version, are reported
		// through ErrorMsg, and then no scene switch starts.
		try
		{
			JSON json = new JSON();
			json.serialized = str;
			AdminParser adminParser = (AdminParser)json.ToJSON("adminDetails");
			this.SetAdminDetails(adminParser);
		}
		catch (Exception ex)
		{
			ErrorMsg.New("JSON parsing", ex.Message);
		}
	}

	private void SetAdminDetails(AdminParser adminParser)
	{
		Debug.Log(string.Concat(new string[]
		{
			"Version:- ",
			adminParser.getVersion(),
			" ,ClientCatUrl: ",
			adminParser.getClientCatalogueUrl(),
			" ,DefaultTargetUr: ",
			adminParser.getTargetUrlDefault()
		}));
		// Without the component the values are not stored, but the scene switch below still
		// starts.
		if (this.globalVariableInterScene != null)
		{
			this.globalVariableInterScene.setClientCatalogueJSON(adminParser.getClientCatalogueUrl());
			this.globalVariableInterScene.setVersion(int.Parse(adminParser.getVersion()));
			this.globalVariableInterScene.setDefaultTargetUrl(adminParser.getTargetUrlDefault());
		}
		// Started by name, so this string must match the coroutine method's name.
		base.StartCoroutine("WaitForScreenShot");
	}

	private IEnumerator WaitForScreenShot()
	{
		yield return new WaitForSeconds(this.waitBeforeSwitch);
		this.LoadARScene();
		yield break;
	}
}
