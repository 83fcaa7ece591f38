/*
 * Downloads the page images of one of three magazines into the app's persistent storage and then
 * asks the MenuSelection on objectHavingScript to open that magazine. SetMagazineDetail (or Start)
 * picks a URL array and a file-name array by index. reInitData then starts a WWW request for the
 * first file not yet stored, or opens the magazine at once when every file exists. While a request
 * is active, Update refreshes the progress label each frame and polls writeToPersistantDataPath,
 * which saves a finished file and starts the next. Errors show alertBox and stop polling;
 * RetryDownload and CancelDownload act on that state from outside.
 */
using System;
using System.IO;
using UnityEngine;

public class DownloadImages : MonoBehaviour
{
    /// <summary>
    /// Must carry a MenuSelection component; Start reads it once, and every open or retry call goes
    /// through that reference.
    /// </summary>
    public GameObject objectHavingScript;
    /// <summary>
    /// Shown on a request error, an empty finished body or any caught exception; only RetryDownload
    /// hides it again.
    /// </summary>
    public GameObject alertBox;
    /// <summary>
    /// Values 1, 2 and 3 select a magazine. Any other value, including the default 0 before
    /// SetMagazineDetail runs, leaves both working arrays null, so nothing downloads.
    /// </summary>
    private int mMagazineIndex;
    private string txtInfoMsg = "Downloding One Time Contents... ";
    private string txtPercent = string.Empty;

    private int currentLevel;
    /// <summary>
    /// Points at one magazine's URL array; entry i is saved under arrMName[i], so both arrays must
    /// have the same length, which reInitData checks before doing anything.
    /// </summary>
    private string[] arrServerFilePath;
    private string[] arrMName;
    private string[] arrServerFilePathMag1;
    private string[] arrMNameMag1;
    private string[] arrServerFilePathMag2;
    private string[] arrMNameMag2;
    private string[] arrServerFilePathMag3;
    private string[] arrMNameMag3;

    private MenuSelection menuSelection;
    /// <summary>
    /// The single request in flight; it is replaced for each next file and set to null by
    /// CancelDownload.
    /// </summary>
    private WWW downLoadFile;
    /// <summary>
    /// Gates the per-frame polling in Update; it is cleared on completion, error, exception or
    /// cancel.
    /// </summary>
    private bool isDownloadActive = false;
    /// <summary>
    /// Index into both working arrays for the file being fetched; Update also shows it, plus one,
    /// as the user-facing count.
    /// </summary>
    private int currentFileindex;
    private float currentProgress;
    private void Start()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        menuSelection = objectHavingScript.GetComponent<MenuSelection> ();
        // Uses whatever mMagazineIndex holds at this point; with the default 0,
        // getSelectedMagazine yields null arrays and the scan below is skipped.
        reInitData();
    }

    private void reInitData(){
        // Rebuilds every magazine's arrays on each call before the selection is made from them.
        initVariable ();
        getSelectedMagazine ();

        // Requires both arrays to be present, non-empty and of equal length; otherwise neither a
        // download nor LoadMagazine happens.
        if (arrServerFilePath != null && arrServerFilePath.Length > 0 && arrMName != null && arrMName.Length > 0 && arrServerFilePath.Length == arrMName.Length) {
            // Scans in order for the first missing file. Example: with 18 files of which indices 0
            // to 4 are stored, the loop stops at 5 and requests it; with all 18 stored, the check
            // at index 17 opens the magazine.
            for (int i = 0; i < arrMName.Length; i++)
            {
                currentFileindex = i;
                if (CheckFileInPersistant (arrMName[i]) == false) {
                    try
                    {
                        // Building the WWW starts the request; Update polls it on later frames.
                        downLoadFile = new WWW (arrServerFilePath [currentFileindex]);
                        isDownloadActive = true;
                    }
                    catch (Exception e)
                    {
                        NGUITools.SetActive (alertBox, true);
                        isDownloadActive = false;
                    }
                    // Stops after the first missing file, whether or not the request could be
                    // built, so at most one request runs at a time.
                    break;
                }
                else if (i == arrMName.Length - 1)
                {    
                    LoadMagazine ();
                }
            }
        }
    }

    /// <summary>
    /// Returns true when any file of this name exists directly under persistentDataPath; size and
    /// content are not checked.
    /// </summary>
    private bool CheckFileInPersistant(string mFileName){
        string path = Application.persistentDataPath + "/" + mFileName;
        if (File.Exists (path))
            return true;
        else
            return false;
    }

    void Update()
    {
        // Stays null until a magazine from 1 to 3 is selected, so Update does nothing before then.
        if (arrServerFilePath != null)
        {
            if (isDownloadActive) {
                int count = currentFileindex + 1;
                // Finds the label by object name on every frame; the scene needs an object named
                // DownloadNotification with a UILabel.
                UILabel lblObj = GameObject.Find ("DownloadNotification").GetComponent<UILabel> ();
                // Example: progress 0.734 gives RoundToInt(73.4) = 73 and the text "73%".
                txtPercent = Mathf.RoundToInt (currentProgress * 100).ToString () + "%";
                // With index 2 of 18 files, the middle line reads "3/18".
                lblObj.text = txtInfoMsg + "\n\n" + count + "/" + arrServerFilePath.Length + "\n\n" + txtPercent;
                // This per-frame poll is what advances the queue; nothing else moves to the next
                // file.
                writeToPersistantDataPath (arrMName [currentFileindex], arrServerFilePath [currentFileindex]);
            }
        }
    }

     /// <summary>
     /// serverFilePath is not read here. The request already lives in downLoadFile, and each next one
     /// is built from arrServerFilePath.
     /// </summary>
     void writeToPersistantDataPath(string mFileName, string serverFilePath)
    {
        try
        {
            // Same path rule as CheckFileInPersistant, so a file saved here is found as present by
            // later scans.
            string persistentFilePath = Application.persistentDataPath + "/" + mFileName;
            if (downLoadFile != null)
            {
                // A request error, or a finished request with an empty body, shows the alert and
                // stops polling. Recovery goes through RetryDownload.
                if (downLoadFile.error != null || (downLoadFile.isDone && downLoadFile.bytes.Length == 0))
                {
                    NGUITools.SetActive (alertBox, true);
                    isDownloadActive = false;
                }
                else
                {
                    // Reached only while the request has no error and is not an empty finished
                    // body.
                    currentProgress = downLoadFile.progress;
                    Debug.Log("Progress :- " + downLoadFile.progress);
                    // Needs both a finished request and a non-empty body; otherwise the method
                    // returns and waits for the next frame.
                    if (downLoadFile.isDone && downLoadFile.bytes.Length > 0)
                    {
                        // Overwrites any existing file of the same name.
                        File.WriteAllBytes(persistentFilePath, downLoadFile.bytes);
                        downLoadFile.Dispose();
                        // The last file has just been saved: polling stops and the magazine opens.
                        // With 18 files this is index 17.
                        if (currentFileindex == arrMName.Length - 1)
                        {
                            txtPercent = "Please wait...";
                            isDownloadActive = false;
                            LoadMagazine();
                        }
                        // Not the last file yet, so the index moves forward to pick the next
                        // request.
                        if (currentFileindex < arrMName.Length - 1)
                        {
                            currentFileindex++;
                            // Only this next file is checked against storage before a new request
                            // is built for it.
                            if(CheckFileInPersistant(arrMName[currentFileindex]) == false)
                            {
                                downLoadFile = new WWW(arrServerFilePath[currentFileindex]);
                                isDownloadActive = true;
                            }
                            else if (currentFileindex < arrMName.Length - 1)
                            {
                                currentFileindex++;
                                downLoadFile = new WWW(arrServerFilePath[currentFileindex]);
                                isDownloadActive = true;
                            }
                            else if (currentFileindex == arrMName.Length - 1)
                            {
                                txtPercent = "Please wait...";
                                isDownloadActive = false;
                                LoadMagazine();
                            }
                        }

                    }
                }
            }
            else
            {  
                // A null request while polling is active restarts the current index from its URL.
                downLoadFile = new WWW(arrServerFilePath[currentFileindex]);
                isDownloadActive = true;
            }
        }
        catch (Exception e)
        {
            // Any exception, such as a failed write, shows the alert and stops polling.
            // currentFileindex keeps its value, and any later reInitData scan starts again from
            // the first file not stored.
            NGUITools.SetActive (alertBox, true);
            isDownloadActive = false;
        }
    }
    /// <summary>
    /// Hides the alert and calls the MenuSelection method that matches the selected magazine. For
    /// any other index nothing happens, and the alert stays visible.
    /// </summary>
    public void RetryDownload(){
        switch (mMagazineIndex) {
        case 1:
            NGUITools.SetActive (alertBox, false);
            menuSelection.openDownloadImageColorPlanner ();
            break;
        case 2:
            NGUITools.SetActive (alertBox, false);
            menuSelection.openDownloadImageExterio ();
            break;
        case 3:	
            NGUITools.SetActive (alertBox, false);
            menuSelection.openDownloadImageImpression ();
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// Selects by reference, so arrServerFilePath and arrMName share the same array objects as the
    /// chosen magazine's fields.
    /// </summary>
    private void getSelectedMagazine(){
        switch (mMagazineIndex) {
	        case 1:
			arrServerFilePath = arrServerFilePathMag1;
			arrMName = arrMNameMag1;
	            break;
	        case 2:
			arrServerFilePath = arrServerFilePathMag2;
			arrMName = arrMNameMag2;
	            break;
	        case 3:	
			arrServerFilePath = arrServerFilePathMag3;
			arrMName = arrMNameMag3;
	            break;
	        default:
			arrServerFilePath = null;
			arrMName = null;
	            break;
        }
    }
    /// <summary>
    /// Called once every file of the selection exists on disk; for an index outside 1 to 3 it does
    /// nothing.
    /// </summary>
    public void LoadMagazine(){
		switch (mMagazineIndex) {
			case 1:
				menuSelection.openColorPlanner ();
				break;
				
			case 2:
				menuSelection.openExterio ();
				break;

			case 3:
				menuSelection.openImpression ();
				break;
			default:
				break;
		}
    }

    /// <summary>
    /// Clearing the flag stops Update from polling; the request object is only dropped, not
    /// disposed, here.
    /// </summary>
    public void CancelDownload(){
        downLoadFile = null;
        isDownloadActive = false;
    }

    /// <summary>
    /// Fills all three magazine pairs. Each URL ends with the file name at the same index: 18 pairs
    /// for magazine 1, 35 for magazine 2 and 18 for magazine 3.
    /// </summary>
    private void initVariable(){
        arrServerFilePathMag1 = new string[]{
            "http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC0203.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC0405R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC0607.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC0809.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC1011.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC1213.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC1415.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC1617.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC1819.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC2021.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC2223.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC2425.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC2627.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC2829.png" 
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC3031.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SC3233R1.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SCCOVERFRBKR1.png"
            ,"http://content.example/videos/Brand/Magazines/ColorPlanner2011/SCIFC01.png"
        };

        // File names in the same order as the URLs above; each is joined to persistentDataPath
        // when checked and when saved.
        arrMNameMag1 = new string[] {
            "SC0203.png" 
            ,"SC0405R1.png" 
            ,"SC0607.png" 
            ,"SC0809.png" 
            ,"SC1011.png" 
            ,"SC1213.png" 
            ,"SC1415.png" 
            ,"SC1617.png"
            ,"SC1819.png"
            ,"SC2021.png"
            ,"SC2223.png"
            ,"SC2425.png"
            ,"SC2627.png"
            ,"SC2829.png" 
            ,"SC3031.png"
            ,"SC3233R1.png"
            ,"SCCOVERFRBKR1.png"
            ,"SCIFC01.png"
        };


        // Magazine 2 URLs, 35 entries, matched one to one with arrMNameMag2.
        arrServerFilePathMag2 = new string[]{
            "http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCCoastalStretch12.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCCoastalStretch34.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCCoastalStretch56.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCCoastalStretch78R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCCoastalStretchR2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCDesertLands12R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCDesertLands34.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCDesertLands56.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCDesertLands78.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCDesertLandsR2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCHeritageSites12R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCHeritageSites34.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCHeritageSites56.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCHeritageSites78.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCHeritageSitesR2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCIntrotraveldiarypageR1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmetallicpaintproduct0102R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmetallicpaintproduct0304.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmetallicpaintproductrevised.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCMetroMarvels12.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCMetroMarvels34.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCMetroMarvels56R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCMetroMarvels78R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCMetroMarvelsR1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmountainRegions12R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmountainRegions34R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmountainRegions56.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmountainRegions78.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCmountainRegionsR2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCproductpage.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCSacred-Places34R2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCSacredPlaces12R1.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCSacredPlaces56R2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCSacredPlaces78R2.png" 
            ,"http://content.example/videos/Brand/Magazines/ExteriorTravelDiaryBIG%20_R1/SCSacredPlacesR1.png" 
        };
        arrMNameMag2 = new string[] {
            "SCCoastalStretch12.png" 
            ,"SCCoastalStretch34.png" 
            ,"SCCoastalStretch56.png" 
            ,"SCCoastalStretch78R1.png" 
            ,"SCCoastalStretchR2.png" 
            ,"SCDesertLands12R1.png" 
            ,"SCDesertLands34.png" 
            ,"SCDesertLands56.png" 
            ,"SCDesertLands78.png" 
            ,"SCDesertLandsR2.png" 
            ,"SCHeritageSites12R1.png" 
            ,"SCHeritageSites34.png" 
            ,"SCHeritageSites56.png" 
            ,"SCHeritageSites78.png" 
            ,"SCHeritageSitesR2.png" 
            ,"SCIntrotraveldiarypageR1.png" 
            ,"SCmetallicpaintproduct0102R1.png" 
            ,"SCmetallicpaintproduct0304.png" 
            ,"SCmetallicpaintproductrevised.png" 
            ,"SCMetroMarvels12.png" 
            ,"SCMetroMarvels34.png" 
            ,"SCMetroMarvels56R1.png" 
            ,"SCMetroMarvels78R1.png" 
            ,"SCMetroMarvelsR1.png" 
            ,"SCmountainRegions12R1.png" 
            ,"SCmountainRegions34R1.png" 
            ,"SCmountainRegions56.png" 
            ,"SCmountainRegions78.png" 
            ,"SCmountainRegionsR2.png" 
            ,"SCproductpage.png" 
            ,"SCSacred-Places34R2.png" 
            ,"SCSacredPlaces12R1.png" 
            ,"SCSacredPlaces56R2.png" 
            ,"SCSacredPlaces78R2.png" 
            ,"SCSacredPlacesR1.png" 
        };

        // Magazine 3 URLs, 18 entries, matched one to one with arrMNameMag3.
        arrServerFilePathMag3 = new string[]{
            "http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC0203.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC0405.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC0607.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC0809.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC1011.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC1213.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC1415.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC1617.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC1819.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC2021.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC2223.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC2425.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC2627.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC2829.png" 
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC3031.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SC32IBC.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SCCOVERFRBK.png"
            ,"http://content.example/videos/Brand/Magazines/ImpressionsIdeazBigBook/SCIFC01.png"
        };

        arrMNameMag3 = new string[]{
            "SC0203.png" 
            ,"SC0405.png" 
            ,"SC0607.png" 
            ,"SC0809.png" 
            ,"SC1011.png" 
            ,"SC1213.png" 
            ,"SC1415.png" 
            ,"SC1617.png"
            ,"SC1819.png"
            ,"SC2021.png"
            ,"SC2223.png"
            ,"SC2425.png"
            ,"SC2627.png"
            ,"SC2829.png" 
            ,"SC3031.png"
            ,"SC32IBC.png"
            ,"SCCOVERFRBK.png"
            ,"SCIFC01.png"
        };
    }

	#region Public Methods

	/// <summary>
	/// Entry point for other scripts. The arrays are cleared first so that an index outside 1 to 3
	/// leaves nothing selected, and then a fresh scan runs. Example: SetMagazineDetail(2) selects
	/// the 35 files and requests the first missing one, or opens the magazine if none is missing.
	/// </summary>
	public void SetMagazineDetail(int magIndex) {
		arrServerFilePath = null;
		arrMName = null;
		mMagazineIndex = magIndex;
		reInitData ();
	}

	#endregion
}
