using System.Collections.Generic;

/// <summary>
/// Plain C# singleton like CloudTargetClass: values set in one scene stay for the next. Holds the
/// delete-mode flag and the ids checked for deletion in the saved lists, and the admin and client
/// details.
/// </summary>
public class GlobalVariables {

	private static GlobalVariables globalVariables = null;

	private bool isVideoCheckEnable = false;
	private List<int> savedVideos = new List<int>();
	private List<int> saved3D = new List<int>();
	private string clientCatalogueJSON = string.Empty;
	private int version;
	private string targetUrl = string.Empty;
	private bool isDefaultARActive = true;
	private string accessKey = string.Empty;
	private string secreteKey = string.Empty;
	private string arHeaderText = string.Empty;

	public static GlobalVariables getInstance()
	{
		if (globalVariables == null)
		{
			globalVariables = new GlobalVariables();
		}
		return globalVariables;
	}

	public bool getIsVideoCheckEnable()						{return isVideoCheckEnable;}
	public void setIsVideoCheckEnable(bool value)			{isVideoCheckEnable = value;}
	public List<int> GetSavedVideos()						{return savedVideos;}
	public List<int> GetSaved3D()							{return saved3D;}
	public void setClientCatalogueJSON(string value)		{clientCatalogueJSON = value;}
	public void setVersion(int value)						{version = value;}
	public void setTargetUrl(string value)					{targetUrl = value;}
	public void setIsDefaultARActive(bool value)			{isDefaultARActive = value;}
	public void setAccessKey(string value)					{accessKey = value;}
	public void setSecreteKey(string value)					{secreteKey = value;}
	public void setARHeaderText(string value)				{arHeaderText = value;}
}
