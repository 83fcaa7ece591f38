/*
 * Runs delete mode on the saved-videos screen. ClickedDelete flips the global delete-mode flag.
 * Update labels the button "Cancel" or "Delete" to match and shows Done only while the flag is on.
 * ClickedDone walks the grid rows and deletes the local files of rows whose ids are in the shared
 * delete list. It then rewrites the saved-videos file with the remaining rows, destroys the
 * selected rows and leaves delete mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;

public class ToggleVideoDeleteMode : MonoBehaviour
{
    public UILabel DeleteModeButton;
    public GameObject DoneButton, videoGrid;
    
    private static ToggleVideoDeleteMode instance = null;

    /// <summary>
    /// Searches the scene on first use and caches the result; it returns null when no such
    /// component exists.
    /// </summary>
    public static ToggleVideoDeleteMode getInstance()
    {
        if (instance == null)
        {
            instance = (ToggleVideoDeleteMode)FindObjectOfType(typeof(ToggleVideoDeleteMode));
        }
        return instance;
    }


    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update()
	{
        if (GlobalVariables.getInstance().getIsVideoCheckEnable())
        {
            NGUITools.SetActive(DoneButton, true);
            DeleteModeButton.text = "Cancel";
        }
        else
        {
            NGUITools.SetActive(DoneButton, false);
            DeleteModeButton.text = "Delete";
        }
    }
    //clicked delete button, enter edit mode
    public void ClickedDelete()
    {
        if (GlobalVariables.getInstance().getIsVideoCheckEnable())
        {
            GlobalVariables.getInstance().setIsVideoCheckEnable(false);
        }
        else
        {
            GlobalVariables.getInstance().setIsVideoCheckEnable(true);
        }
    }
    //click on Done button, finishing deleting the videos
    public void ClickedDone()
    {
        Debug.Log("Done Deleteting the Videos");
        ClearGrid();
        GlobalVariables.getInstance().setIsVideoCheckEnable(false);
    }

    void ClearGrid()
    {

        List<GameObject> deletedVideoList = new List<GameObject>();

        UIGrid ui = videoGrid.GetComponent<UIGrid>();
        
        ArrayList savedVideoArrayAfterDelete = new ArrayList();
        int transformchildCount = 0;
        
        foreach (Transform child in ui.transform)
        {
            transformchildCount++;
            Debug.Log("Insstance id:- " + child.gameObject.GetInstanceID());
            // Each row is a clone of the list prefab with a VideoImage child that carries
            // PlaySavedVideos.
            GameObject go = child.Find("VideoImage").gameObject;
            PlaySavedVideos savedVideo = go.GetComponent<PlaySavedVideos>();
            if(GlobalVariables.getInstance().GetSavedVideos().Exists(x => x == savedVideo.uniqueID))
            {
                // The video may be saved as .m4v or .mp4, so both names are tried; missing files
                // are skipped.
                CheckDeleteFileInPersistant(savedVideo.GetTargetName() + ".m4v");
                CheckDeleteFileInPersistant(savedVideo.GetTargetName() + ".mp4");
                CheckDeleteFileInPersistant(savedVideo.GetTargetName() + ".png");
                deletedVideoList.Add(child.gameObject);
                
            }
            else
            {
                // Rebuilt from the row's stored values; for on-device rows GetVideoUrl returns the
                // local name, for example "promo.mp4", not the original URL.
                savedVideoArrayAfterDelete.Add(new SavedVideoParser(savedVideo.GetVideoUrl(), savedVideo.GetTextureUrl(), savedVideo.GetIsVideoDownloaded(), savedVideo.GetTargetName(), savedVideo.GetClientName()));
            }
        }
        
        // When no rows remain, this rewrite is skipped, and the file itself is removed further
        // down.
        if (savedVideoArrayAfterDelete.Count > 0)
        {
            SavedVideosFileOperation.getInstance().DeleteVideoDetailsFromFile(savedVideoArrayAfterDelete);
        }
        
        
        if (deletedVideoList.Count > 0)
        {
            // Each row is detached from the grid before being destroyed, so the Reposition below
            // no longer lays it out.
            for (int i = deletedVideoList.Count - 1; i >= 0; i--)
            {
                deletedVideoList[i].transform.parent = null;
                NGUITools.Destroy(deletedVideoList[i].gameObject);
                deletedVideoList[i] = null;
            }
            
        }
        
        // True only when every row was selected: for example, 3 rows, 3 deleted and 0 kept.
        if(deletedVideoList.Count > 0 && deletedVideoList.Count == transformchildCount && savedVideoArrayAfterDelete.Count==0)
        {
            Debug.Log("All Videos deleted");
            CheckDeleteFileInPersistant("savedVideos");
        }
        ui.Reposition();
        ui.repositionNow = true;
    }

    /// <summary>
    /// Deletes the file under persistentDataPath if it exists; an IO error is only logged.
    /// </summary>
    void CheckDeleteFileInPersistant(string fileName)
    {
        string tempFileName = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(tempFileName))
        {
            try
            {
                File.Delete(tempFileName);
            }
            catch (IOException err)
            {
                Debug.Log("Error:- " + err.Message);
                Debug.Log("Error Deleting file:- " + tempFileName);
            }
        }
    }
    
}
