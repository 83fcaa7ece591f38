using UnityEngine;

/// <summary>
/// Sits on the object named "GlobalVariableGameObject", which is kept across scene loads, so the
/// admin and client details set in one scene are read in the next.
/// </summary>
public class GlobalVariableInterScene : MonoBehaviour {

	private string clientCatalogueJSON = string.Empty;
	private int version;
	private string defaultTargetUrl = string.Empty;
	private bool isDefaultARActive = true;
	private string arHeaderText = string.Empty;
	private string accessKey = string.Empty;
	private string secreteKey = string.Empty;
	private string targetUrl = string.Empty;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public string getClientCatalogueJSON()					{return clientCatalogueJSON;}
	public void setClientCatalogueJSON(string value)		{clientCatalogueJSON = value;}
	public void setVersion(int value)						{version = value;}
	public void setDefaultTargetUrl(string value)			{defaultTargetUrl = value;}
	public void setIsDefaultARActive(bool value)			{isDefaultARActive = value;}
	public void setARHeaderText(string value)				{arHeaderText = value;}
	public void setAccessKey(string value)					{accessKey = value;}
	public void setSecreteKey(string value)					{secreteKey = value;}
	public void setTargetUrl(string value)					{targetUrl = value;}
}
