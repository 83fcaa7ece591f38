/*
 * Holds one slide's ID, image URL, version and cache setting, and loads its image onto this
 * object's material from the versioned cache file or from the URL. InitImageFetch starts a request
 * only while the slide is not ready, and Update polls the request each frame. Success stores the
 * texture and marks the slide ready, which SlideShowAR reads to decide when to advance. The
 * SlideShowAR found in the scene shows its wait spinner while a fetch runs and hides it when the
 * fetch ends.
 */
using UnityEngine;
using System.IO;

public class slide : MonoBehaviour {
	public string ID;
	public string ImageUrl;
	public bool SaveToDevice;
	public bool isReady = false;
	public Texture2D slideTexture;
	public bool isActive = false;
	public int Version;
	private WWW wwwFetchTexture;
	private bool isDownloadActive = false;
	
	private SlideShowAR slideShowAR;
	
	private bool isPresentInDevice = false;
	
	// Use this for initialization
	void Start () 
	{
		// Runs before this object's first Update, not at Instantiate, so a fetch started right
		// after creation finds slideShowAR still null and shows no spinner.
		slideShowAR = (SlideShowAR) FindObjectOfType(typeof(SlideShowAR));
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isDownloadActive)
		{
			DownloadTextureImage();
		}
	}
	
	public void SetVersion(int ver)
	{
		Version = ver;
	}
	
	public int GetVersion()
	{
		return Version;
	}
	
	public void SetisActive(bool flag)
	{
		isActive = flag;
	}
	
	public bool GetisActive()
	{
		return isActive;
	}
	
	public void SetID(string id)
	{
		ID = id;
	}
	
	public string GetID()
	{
		return ID;
	}
	
	public void SetImageUrl(string strUrl)
	{
		ImageUrl = strUrl;
	}
	
	public string GetImageUrl()
	{
		return ImageUrl;
	}
	
	public void SetSaveToDevice(bool flag)
	{
		SaveToDevice = flag;
	}
	
	public bool GetSaveToDevice()
	{
		return SaveToDevice;
	}
	
	public void SetIsReady(bool flag)
	{
		isReady = flag;
	}
	
	public bool GetIsReady()
	{
		return isReady;
	}
	
	public void SetImage(Texture2D texture2D)
	{
		slideTexture = texture2D;
	}
	
	public Texture2D GetImage()
	{
		return slideTexture;
	}
	
	/// <summary>
	/// Resets isReady, so the slide fetches again on its next InitImageFetch.
	/// </summary>
	public void InitSingleSlide(string id, string imageUrl, bool saveToDevice, int version)
	{
		SetID(id);
		SetImageUrl(imageUrl);
		SetSaveToDevice(saveToDevice);
		SetIsReady(false);
		SetVersion(version);
	}
	
	/// <summary>
	/// Drops the pending request and stops polling; isReady is left unchanged.
	/// </summary>
	public void StopImageFetch()
	{
		wwwFetchTexture = null;
		isDownloadActive = false;
	}
	
	/// <summary>
	/// A call while a fetch is already running starts a new request in place of the old one.
	/// </summary>
	public void InitImageFetch()
	{
		if (!GetIsReady())
		{
			if (slideShowAR != null)
			{
				slideShowAR.ShowHideWaitSpinner(true);
			}
			
			if (!CheckFileInPersistant())
			{
				wwwFetchTexture = new WWW(GetImageUrl());
				isPresentInDevice = false;
			}
			else
			{
				wwwFetchTexture = new WWW ("file://" + GetCachePath(GetID().Replace(" ",string.Empty) + Version.ToString() + GetImageUrl().Substring(GetImageUrl().Length - 4)));
				isPresentInDevice = true;
			}
			isDownloadActive = true;
		}
	}
	
	/// <summary>
	/// If a previous-version file exists, it is deleted and false is returned so the image is
	/// downloaded again; otherwise this returns whether the current-version file exists. ID "Slide
	/// 4", version 5 and ".png" check Slide44.png, then Slide45.png. Errors are logged and count as
	/// not cached.
	/// </summary>
	private bool CheckFileInPersistant()
	{
		int preVersion = Version;
		preVersion--;
		
		try
		{
			if (System.IO.File.Exists(GetCachePath(GetID().Replace(" ",string.Empty) + preVersion.ToString() + GetImageUrl().Substring(GetImageUrl().Length - 4))))
			{
				System.IO.File.Delete(GetCachePath(GetID().Replace(" ",string.Empty) + preVersion.ToString() + GetImageUrl().Substring(GetImageUrl().Length - 4)));
				return false;
			}		
			else if (System.IO.File.Exists(GetCachePath(GetID().Replace(" ",string.Empty) + GetVersion().ToString() + GetImageUrl().Substring(GetImageUrl().Length - 4))))
			{
				return true;
			}		
			else
				return false;
		}catch(System.Exception ex)
		{
			Debug.Log("Error File check: " + ex);
			return false;
		}
	}
	
	/// <summary>
	/// Resolves the name under persistentDataPath and throws IOException if it lands outside that
	/// folder.
	/// </summary>
	internal static string GetCachePath(string fileName)
	{
		string baseDir = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
		if (!fullPath.StartsWith(baseDir + Path.DirectorySeparatorChar, System.StringComparison.Ordinal))
			throw new IOException("Cache file is outside the data folder: " + fileName);
		return fullPath;
	}
	
	private void DownloadTextureImage()
	{
		if (wwwFetchTexture != null)
		{
			if (wwwFetchTexture.error == null && wwwFetchTexture.isDone)
			{
				Texture2D tempTexture = new Texture2D (96,96, TextureFormat.RGBA32, false);
				wwwFetchTexture.LoadImageIntoTexture(tempTexture);
				SetImage(tempTexture);
				transform.renderer.material.mainTexture = tempTexture;
				
				// Only network downloads with SaveToDevice set are written; a failed write is
				// logged, and the slide still becomes ready.
				if (!isPresentInDevice && GetSaveToDevice())
				{
					try
					{
						string DataPath = GetCachePath(GetID().Replace(" ",string.Empty) + GetVersion().ToString() + GetImageUrl().Substring(GetImageUrl().Length - 4));
						System.IO.File.WriteAllBytes(DataPath, wwwFetchTexture.bytes);
					}catch(System.Exception ex)
					{
						Debug.Log("Erro Writing File:- " + ex.Message);
						
					}
				}
				
				SetIsReady(true);
				if (slideShowAR != null)
				{
					slideShowAR.ShowHideWaitSpinner(false);
				}
				wwwFetchTexture = null;
				isDownloadActive = false;
			}
			else if(wwwFetchTexture.error != null)
			{
				// On failure the spinner is hidden and isReady stays false, so the next
				// InitImageFetch retries.
				if (slideShowAR != null)
				{
					slideShowAR.ShowHideWaitSpinner(false);
				}
				wwwFetchTexture = null;
				isDownloadActive = false;	
			}
		}
	}
}
