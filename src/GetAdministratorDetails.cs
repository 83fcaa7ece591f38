/*
 * Shows a full-screen splash texture, downloads an admin JSON file, stores its catalogue URL,
 * version and default target URL globally, and then loads the ScrollView scene after a pause.
 * Start sends the request at once, or after 3.5 seconds on Android when the Unity version string
 * starts with a digit of 4 or more. Update then polls DownloadAdminDetails every frame. A
 * successful download passes through ParseAdmin and SetAdminDetails, which starts the
 * WaitForScreenShot coroutine that switches the scene.
 */
using System;
using System.Collections;
using UnityEngine;
using Vuforia;
public class GetAdministratorDetails : MonoBehaviour
{
	private WWW wwwGetAdminFile;

	public string applicationAdminDetails = "http://admin-server.example/server/Showcase/ApplicationAdmin/ApplicationAdmin.txt";

	public Texture PortraitTextureAndroid;

	public Texture LandscapeTextureAndroid;

	public Texture PortraitTextureIPad;

	public Texture LandscapeTextureIPad;

	public Texture PortraitTextureIPhone;

	public Texture LandscapeTextureIPhone;

	private float waitBeforeSwitch = 3f;

	private bool isDownloadActive;

	public GetAdministratorDetails()
	{
	}

	private void Start()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
		Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;
		// Only the first character of unityVersion is parsed; for a string beginning "5" the value
		// is 5, so the delayed path is taken.
		if (Application.platform == RuntimePlatform.Android && int.Parse(Application.unityVersion.Substring(0, 1)) >= 4)
		{
			base.StartCoroutine(this.WaitIfAndroidOS(3.5f));
		}
		else
		{
			this.GetAdminDetails();
		}
	}

	private void Update()
	{
		if (this.isDownloadActive)
		{
			this.DownloadAdminDetails();
		}
	}

	private void OnGUI()
	{
		// Both branches draw the Android textures; the iPad and iPhone fields are not read here.
		if (QCARRuntimeUtilities.IsLandscapeOrientation)
		{
			GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.LandscapeTextureAndroid);
		}
		else
		{
			GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.PortraitTextureAndroid);
		}
	}

	private void Awake()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	private void GetAdminDetails()
	{
		this.wwwGetAdminFile = new WWW(this.applicationAdminDetails);
		this.isDownloadActive = true;
	}

	private IEnumerator WaitIfAndroidOS(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.GetAdminDetails();
		yield break;
	}

	private IEnumerator WaitForScreenShot()
	{
		yield return new WaitForSeconds(this.waitBeforeSwitch);
		this.LoadScrollView();
		yield break;
	}

	private void DownloadAdminDetails()
	{
		if (this.wwwGetAdminFile != null)
		{
			// While the download is still running without an error, nothing happens and the check
			// repeats on the next frame.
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
				this.isDownloadActive = false;
			}
			else if (this.wwwGetAdminFile.error != null)
			{
				ErrorMsg.New("Error Loading Admin Details", this.wwwGetAdminFile.error);
				this.wwwGetAdminFile = null;
				this.isDownloadActive = false;
			}
		}
	}

	private void ParseAdmin(string str)
	{
		// Any exception thrown in SetAdminDetails also lands here, for example a version that
		// int.Parse rejects; setters already called before the throw keep their values.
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
			adminParser.getClientCatalogueUrl()
		}));
		GlobalVariables globalVariables = GlobalVariables.getInstance();
		globalVariables.setClientCatalogueJSON(adminParser.getClientCatalogueUrl());
		// getVersion must return a plain integer string such as "3", otherwise int.Parse throws
		// into ParseAdmin's catch.
		globalVariables.setVersion(int.Parse(adminParser.getVersion()));
		globalVariables.setTargetUrl(adminParser.getTargetUrlDefault());
		// Needs an object with exactly this name that carries GlobalVariableInterScene in the
		// current scene.
		GameObject.Find("GlobalVariableGameObject").GetComponent<GlobalVariableInterScene>().setClientCatalogueJSON(adminParser.getClientCatalogueUrl());
		// Started by name, so this string must match the coroutine method's name exactly.
		base.StartCoroutine("WaitForScreenShot");
	}

	private void LoadScrollView()
	{
		Application.LoadLevel("ScrollView");
	}
}
