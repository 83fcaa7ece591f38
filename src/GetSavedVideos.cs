/*
 * Builds the saved-videos list screen from a JSON file in persistent storage. Start shows a wait
 * spinner and starts a coroutine that waits waitBeforeFetch seconds; LoadARVideos then either
 * opens the file with a WWW request or shows the "no video" text. While isDownloadActive is set,
 * Update polls the request each frame. When the read finishes, AddVideoPrefab parses the entries
 * and adds one grid row per entry; on a parse or read error the "no video" text is shown instead.
 * Each of these ending paths removes the spinner.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

public class GetSavedVideos : MonoBehaviour {
    public GameObject videoPlayPrefab,
                      videoGrid,
                      waitSpinner,
                      spinnerHolder,
                      noVideoAvailableText;
    /// <summary>
    /// Delay in seconds before WaitForScreenShot starts the file read; default 3.
    /// </summary>
    public float waitBeforeFetch = 3.0f;
    /// <summary>
    /// Spinner instance made by ShowHideObject(true), kept so ShowHideObject(false) can destroy
    /// that same instance.
    /// </summary>
    private GameObject currentWaitSpinner;

    string fileName = "savedVideos";
    /// <summary>
    /// Key under which the file's JSON holds the array of entries; SavedVideosFileOperation writes
    /// the same key.
    /// </summary>
    private string JSON_HEADER = "savedVideosDetails";
	WWW wwwGetFile;
    string deviceSavedVideosPath;
    /// <summary>
    /// Set when the file request starts and cleared when it completes or fails; it gates the
    /// polling in Update.
    /// </summary>
    bool isDownloadActive;

    //to call when app first starts
    void Start()
	{
        NGUITools.SetActive(noVideoAvailableText, false);
        // Same path CheckFileInPersistant builds from fileName, so the existence check and the WWW
        // read point at one file.
        deviceSavedVideosPath = Application.persistentDataPath + "/" + fileName;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        ShowHideObject(true);
        // Started by name, so this string must match the coroutine method's name exactly.
        StartCoroutine("WaitForScreenShot");
       
    }
    void Update()
    {
        // GetVideoDetailsFromFile does nothing until the request is either done or has an error,
        // so this runs every frame until then.
        if (isDownloadActive)
        {
            GetVideoDetailsFromFile();
        }
    }

    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    IEnumerator WaitForScreenShot()
    {
        yield return new WaitForSeconds(waitBeforeFetch);
        LoadARVideos();
    }

    private void LoadARVideos()
    {
       
        
        if(CheckFileInPersistant(fileName))
        {
            wwwGetFile = new WWW("file://" + deviceSavedVideosPath);
            isDownloadActive = true;
        } else{
            ShowHideObject(false);
            NGUITools.SetActive(noVideoAvailableText, true);
        }
      
    }
    private void AddVideoPrefab(string strfileContents)
    {
        JSON jsonInfo = new JSON();
        jsonInfo.serialized = strfileContents;

        SavedVideoParser[] videoArray = null;
        try
        {
            // Any parse exception lands in the catch and leaves videoArray null, which sends
            // control to the "no video" branch below.
            JSON[] jsonArray = jsonInfo.ToArray<JSON>(JSON_HEADER);
            videoArray = SavedVideoParser.Array(jsonArray);
        }
        catch (Exception e)
        {
            ErrorMsg.New("JSON parsing", e.Message);
        }

        if (videoArray != null)
        {
            int i = 0;
            GlobalVariables.getInstance().GetSavedVideos().Clear();
            //Loop for each items to access
            foreach (SavedVideoParser nParser in videoArray)
            {
                // Ids start at 1 and follow file order; the delete list in GlobalVariables matches
                // rows by this id, so it is emptied for each listing.
                i++;
               AddSingleVideoPrefab(nParser, i);

            }
            ShowHideObject(false);
            NGUITools.SetActive(noVideoAvailableText, false);

        }
        else
        {
            ShowHideObject(false);
            NGUITools.SetActive(noVideoAvailableText, true);
        }
      

    }

    /// <summary>
    /// Sets the values on the prefab's own VideoImage component before AddChild clones the prefab,
    /// so the clone carries this entry's values into its own Start.
    /// </summary>
    private void AddSingleVideoPrefab(SavedVideoParser nParser, int id)
    {
        Debug.Log("Adding Single video:- " + nParser.getVideoUrl());
        Transform t = videoPlayPrefab.transform;
        GameObject go = t.Find("VideoImage").gameObject;
        PlaySavedVideos playSavedVideos = go.GetComponent<PlaySavedVideos>();
        playSavedVideos.InitSavedVideos(nParser.getVideoUrl(), nParser.getTextureUrl(), nParser.getIsVideoDownloaded(), nParser.getTargetName(), id, nParser.getClientName());

        NGUITools.AddChild(videoGrid, videoPlayPrefab);

        UIGrid ui = videoGrid.GetComponent<UIGrid>();
        // Reposition lays the rows out now, and repositionNow asks the grid to do it again on its
        // next update.
        ui.Reposition();
        ui.repositionNow = true;
    }
    
    /// <summary>
    /// True adds a new spinner under spinnerHolder; false destroys the one from the last true call.
    /// Does nothing when waitSpinner is unset.
    /// </summary>
    void ShowHideObject(bool isSetAcivate)
    {
        if (waitSpinner != null)
        {
            if (isSetAcivate)
            {
                currentWaitSpinner = NGUITools.AddChild(spinnerHolder, waitSpinner);
            }
            else
            {
                if (currentWaitSpinner != null)
                {
                    DestroyImmediate(currentWaitSpinner.gameObject);
                }
            }
        }
    }

    void GetVideoDetailsFromFile()
	{
		if (wwwGetFile != null)
		{
			// A request still running with no error matches neither branch, so Update keeps
			// polling.
			if (wwwGetFile.error == null && wwwGetFile.isDone)
			{
                Debug.Log("URL:-" + wwwGetFile.url + " ,Progress:- " + wwwGetFile.progress);
                AddVideoPrefab(wwwGetFile.text);
                // Clearing both the request and the flag stops Update from parsing the same text
                // again next frame.
                wwwGetFile = null;
                isDownloadActive = false;
            }
			else if (wwwGetFile.error != null)
			{
                ShowHideObject(false);
                NGUITools.SetActive(noVideoAvailableText, true);
                Debug.Log("Error reading savedVideos" + wwwGetFile.error.ToString());
                wwwGetFile = null;
                isDownloadActive = false;
			}
		}
    }

    /// <summary>
    /// True when the named file exists directly under persistentDataPath.
    /// </summary>
    bool CheckFileInPersistant(string fileName)
    {
        string tempFileName = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(tempFileName))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
