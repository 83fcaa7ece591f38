/*
 * Builds the client catalogue list. After a short delay it downloads a JSON document from the URL
 * stored in GlobalVariableInterScene. For each active entry it fills the ClientCatalogueSelection
 * on clientCatloguePrefab and adds a copy of that prefab to the grid. Because the values go onto
 * the prefab before NGUITools.AddChild clones it, each clone carries them in its public fields and
 * starts its own logo request from its Start. The wait spinner shown in Start is removed once the
 * download fails, parsing ends, or there is no URL.
 */
using UnityEngine;
using System.Collections;


public class GetClientCatalogue : MonoBehaviour
{

	public GameObject clientCatloguePrefab;
	public GameObject CLientGrid;
	public GameObject waitSpinner;
	public GameObject spinnerHolder;
	
	private WWW wwwGetClientFile;
	private bool isDownloadActive;
	private GameObject currentWaitSpinner;
	private GlobalVariableInterScene globalVariableInterScene;
	public float waitBeforeFetch = 3f;

	// Use this for initialization
void Start () 
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		GameObject globalVariableGameObject = GameObject.Find("GlobalVariableGameObject");
		
		// GlobalVariableGameObject must exist in the scene, as its component is read right away.
		globalVariableInterScene = globalVariableGameObject.GetComponent<GlobalVariableInterScene>();
		ShowHideObject(waitSpinner,true);

		
		StartCoroutine("WaitForScreenShot"); 
		
		
	}
	
	IEnumerator WaitForScreenShot()
	{
        yield return new WaitForSeconds(waitBeforeFetch);
		LoadARClient();
	}
	
	private void LoadARClient()
	{
		// An empty URL skips the download and just removes the spinner.
		if(!globalVariableInterScene.getClientCatalogueJSON().Equals(string.Empty))
		{
			wwwGetClientFile = new WWW (globalVariableInterScene.getClientCatalogueJSON());
			isDownloadActive = true;
		}
		else
			ShowHideObject(waitSpinner,  false);
	}
	
	
	// Update is called once per frame
void Update () 
	{
		if (isDownloadActive) 
		{
			DownloadClientCatalogue();
		}
	}
	
	void Awake()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void 
		DownloadClientCatalogue()
	{
		if(wwwGetClientFile != null)
		{
			if (wwwGetClientFile.error == null && wwwGetClientFile.isDone) 
			{	 
				Debug.Log ("URL:-" + wwwGetClientFile.url + " ,Progress:- " + wwwGetClientFile.progress);
				ParseClient(wwwGetClientFile.text);
				// The request is disposed and dropped so later frames stop polling it.
				wwwGetClientFile.Dispose();
				wwwGetClientFile = null;
				isDownloadActive = false;
			} 
			else if (wwwGetClientFile.error != null)
			{
				ErrorMsg.New("Error Loading Catalogue", wwwGetClientFile.error);
				ShowHideObject(waitSpinner, false);
				wwwGetClientFile.Dispose();
				wwwGetClientFile = null;
				isDownloadActive = false;
			}
		}
	}
	
	

	
	private void 
		ParseClient(string str)
	{

		try
		{
		JSON json = new JSON();
		json.serialized = str;
		// Entries are read from the clientCatalogue array. Any exception while parsing is shown
		// through ErrorMsg, and entries added before it stay in the grid.
		ClientCatalogueJSONParser[] clientParsers = ClientCatalogueJSONParser.Array(json.ToArray<JSON>("clientCatalogue"));
		foreach(ClientCatalogueJSONParser clientParser in clientParsers)
		{
			if(clientParser.getIsActive())
			{
				
				AddClientList(clientParser);
			}
		}
	}catch(System.Exception e)
		{
			ErrorMsg.New("JSON parsing", e.Message);
		}
		ShowHideObject(waitSpinner, false);
	}
	
	
	private void 
		AddClientList(ClientCatalogueJSONParser clientParser)
	{
		ClientCatalogueSelection clientCatSelection = clientCatloguePrefab.GetComponent<ClientCatalogueSelection>();
		
		// A client named Default is shown as XPLOAR. The client ID is passed as version, so
		// ClientCatalogueSelection parses it as an integer and uses it in the cached logo file
		// name.
		clientCatSelection.setClientDetails ( clientParser.getAccessKey(), clientParser.getSecreteKey(), (clientParser.getClientName().Equals("Default"))?"XPLOAR":clientParser.getClientName(),
			clientParser.getLogoUrl(), clientParser.getEnableMyTheme(), clientParser.getAndroidPortraitl(), clientParser.getIpadPortrait(), 
			clientParser.getIphonePortrait(), clientParser.getTargetFileUrl(), clientParser.getClientID() );
		
		NGUITools.AddChild(CLientGrid, clientCatloguePrefab);

		UIGrid grid = CLientGrid.GetComponent<UIGrid>();
		// The grid is laid out again after every added entry.
		grid.Reposition();
		grid.repositionNow =true;
		

		ShowHideObject(waitSpinner, false);
	}
	
		
	private void 
		waitSpinnerActivate(bool activate)
	{
		if(waitSpinner != null)
			ShowHideObject(waitSpinner, activate);
		else
			Debug.Log ("Spinner NOT Found");
	}
	
	
	
	private void ShowHideObject(GameObject spinnerPrefab, bool isSetAcivate)
	{
		if(spinnerPrefab != null)
		{
			// Showing adds a spinner under spinnerHolder; hiding destroys the one last added.
			if(isSetAcivate)
				currentWaitSpinner = NGUITools.AddChild(spinnerHolder, waitSpinner);
			else
			{
				if(currentWaitSpinner !=null)
				{
					DestroyImmediate(currentWaitSpinner.gameObject);
				}

			}
		}
	}
}
