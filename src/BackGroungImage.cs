/*
 * Loads one background image onto this object's material, from a versioned copy under
 * persistentDataPath when present or else from its URL, and can save a downloaded copy there.
 * initBackGroungImage stores the settings and starts the request; Update then polls it each frame
 * until it succeeds or fails.
 */
using UnityEngine;
using System.IO;

public class BackGroungImage : MonoBehaviour {
	public string ImageUrl;
	public GameObject SpinnerObject;
	public int Version;
	public string Name;
	public bool SaveToDevice;
	private WWW wwwFetchTexture;
	private bool isDownloadActive = false;
	/// <summary>
	/// True when the request reads the cached file, which keeps its bytes from being written back.
	/// </summary>
	private bool isPresentInDevice = false;
	
	public Vector3 textureScale = new Vector3(1F,1F,1F);
	public Vector3 texturePosition = new Vector3(1F,1F,1F);
	public Quaternion textureRotation = new Quaternion(0F,0F,0F,0F);

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isDownloadActive)
		{
			DownloadTextureImage();
		}
	}
	
	/// <summary>
	/// The fields must be set before initTexture, which builds the cache name and URL from them.
	/// </summary>
	public void initBackGroungImage(bool saveToDevice, string name, int version, string textureUrl, Vector3 scal, Vector3 pos, Quaternion rot)
	{
		ImageUrl = textureUrl;
		textureScale = scal;
		texturePosition = pos;
		textureRotation = rot;
		Name = name;
		Version = version;
		SaveToDevice = saveToDevice;
		initTexture();
	}
	
	private void initTexture()
	{
		if (!CheckFileInPersistant())
		{
			wwwFetchTexture = new WWW(ImageUrl);
			isPresentInDevice = false;
		}
		else
		{
			wwwFetchTexture = new WWW ("file://" + GetCachePath(Name.Replace(" ",string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4)));
			isPresentInDevice = true;
		}
		isDownloadActive = true;
	}

	public void setTextureProperties()
	{
		transform.localScale = textureScale;
		transform.localPosition = texturePosition;
		transform.localRotation = textureRotation;
	}
	
	
	/// <summary>
	/// If a previous-version file exists, it is deleted and false is returned; otherwise this
	/// returns true only if the current-version file exists. With Name "Hall View", Version 2 and a
	/// URL ending ".jpg", it checks HallView1.jpg, then HallView2.jpg. Exceptions are logged and
	/// count as not cached.
	/// </summary>
	private bool CheckFileInPersistant()
	{
		
		int preVersion = Version;
		preVersion--;
		
		try
		{
			if (System.IO.File.Exists(GetCachePath(Name.Replace(" ",string.Empty) + preVersion.ToString() + ImageUrl.Substring(ImageUrl.Length - 4))))
			{
				System.IO.File.Delete(GetCachePath(Name.Replace(" ",string.Empty) + preVersion.ToString() + ImageUrl.Substring(ImageUrl.Length - 4)));
				return false;
			}		
			else if (System.IO.File.Exists(GetCachePath(Name.Replace(" ",string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4))))
			{
				return true;
			}		
			else
				return false;
		}catch(System.Exception ex)
		{
			Debug.Log("Video AR Error File check: " + ex);
			return false;
		}
	}
	
	/// <summary>
	/// Throws IOException for any name that resolves outside persistentDataPath;
	/// CheckFileInPersistant catches that, but initTexture does not.
	/// </summary>
	private static string GetCachePath(string fileName)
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
				
				// The 96x96 size is replaced by the image's own size when the image loads.
				Texture2D tempTexture = new Texture2D (96,96, TextureFormat.RGBA32, false);
				wwwFetchTexture.LoadImageIntoTexture(tempTexture);
				transform.renderer.material.mainTexture = tempTexture;
				
				// Only network downloads with SaveToDevice set are written; a failed write is
				// logged and ignored.
				if (!isPresentInDevice && SaveToDevice)
				{
					try
					{
						string DataPath = GetCachePath(Name.Replace(" ",string.Empty) + Version.ToString() + ImageUrl.Substring(ImageUrl.Length - 4));
						System.IO.File.WriteAllBytes(DataPath, wwwFetchTexture.bytes);
					}catch(System.Exception ex)
					{
						Debug.Log("Erro Writing File:- " + ex.Message);
						
					}
				}
				
				wwwFetchTexture = null;
				isDownloadActive = false;
			}
			else if(wwwFetchTexture.error != null)
			{
		
				// A failed request stops polling silently and leaves the material unchanged.
				wwwFetchTexture = null;
				isDownloadActive = false;
				
			}
		}
	}
}
