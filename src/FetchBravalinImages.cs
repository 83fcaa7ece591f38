/*
 * Downloads the image files for one chosen colour into the persistent data folder and then loads
 * that colour's scene. StartDownload picks the parallel URL and file name lists, skips files
 * already on disk and starts a WWW request for the first missing one. Update then polls that
 * request each frame through writeToPersistantDataPath, which saves the bytes and starts the next
 * request. The flag isDownloadActive turns polling on, downLoadFile is what gets polled, and
 * currentFileindex picks both the URL and the name. A failure shows the alert, and RetryDownload
 * starts the pass again.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class FetchBravalinImages : MonoBehaviour
{
    /// <summary>
    /// Colour codes passed to StartDownload; each one picks a file list in initVariable, a display
    /// name in GetColorName and a scene in LoadColorLevel. Any other value matches no case, so the
    /// lists stay as they were. On a first call they are null, and then nothing is downloaded.
    /// </summary>
    private const int WHITE = 1;
    private const int VIOLET = 2;
    private const int INDIGO = 3;
    private const int BLUE = 4;
    private const int GREEN = 5;
    private const int YELLOW = 6;
    private const int ORANGE = 7;
    private const int RED = 8;

    /// <summary>
    /// Shown when a request or a write fails and hidden when a download starts or stops. This
    /// object and both label fields may be left unassigned, because every use checks them for null
    /// first.
    /// </summary>
    public GameObject alertBox;
    public GameObject labelObject;
    public UILabel label;
    /// <summary>
    /// Kept so that RetryDownload can start the same colour again and so that LoadColorLevel knows
    /// which scene to load; StartDownload overwrites any value set from outside.
    /// </summary>
    public int currentColor;

    /// <summary>
    /// Parallel to arrMName: the file at URL entry i is saved under name entry i, so the two arrays
    /// must keep the same length and order. StartDownload does nothing if the lengths differ.
    /// </summary>
    private string[] arrServerFilePath;
    private string[] arrMName;
    /// <summary>
    /// The one request being polled; null when no request has been started or after a failure or a
    /// stop has cleared it.
    /// </summary>
    private WWW downLoadFile;
    /// <summary>
    /// Index into both arrays of the file being fetched. The label shows this index plus one, so
    /// index 0 of a 20-file list reads as 1/20.
    /// </summary>
    private int currentFileindex;
    private string filenameInPersistentDataPath;
    /// <summary>
    /// Progress of the current request as a fraction from 0 to 1. Update shows it as a rounded
    /// percentage, so 0.456 is shown as 46%.
    /// </summary>
    private float currentProgress;
    private string txtInfoMsg = string.Empty;
    private string txtColorName = string.Empty;
    private string txtPercent = string.Empty;
    private int count;
    /// <summary>
    /// Seconds that LoadColorLevel waits before it switches scene.
    /// </summary>
    private float fadeInterval = 0.2f;
    /// <summary>
    /// Turns on the per-frame polling in Update. It is cleared when the last file has been saved,
    /// when a request or write fails, and by StopDownload.
    /// </summary>
    private bool isDownloadActive;


    /// <summary>
    /// Empty; nothing happens until StartDownload is called.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// While a download is active, refreshes the label with the message, the file number and the
    /// percentage, and then polls the current request. The label is built before the poll, so it
    /// shows the values stored by the previous frame's poll.
    /// </summary>
    void Update()
    {
        if (isDownloadActive)
        {
            count = currentFileindex + 1;
            txtPercent = (Mathf.RoundToInt(currentProgress * 100f)).ToString() + "%";
            if (label != null)
            {
                // With the index at 3 of 20 and progress at 0.5, the label shows the info message
                // followed by (4/20) 50%.
                label.text = txtInfoMsg + " (" + count + "/" + arrServerFilePath.Length + ") " + txtPercent;
            }
            // Polls the request for the current index. When that request completes, this call also
            // saves the file and moves on to the next one.
            writeToPersistantDataPath(arrMName [currentFileindex], arrServerFilePath [currentFileindex]);
        }
    }

    /// <summary>
    /// Starts from scratch. Any earlier request is disposed, the lists and the display name are set
    /// for the colour, the label shows a loading message and the alert is hidden. The files are
    /// then scanned in order, and a request is started for the first one that is not yet in the
    /// persistent folder, leaving the remaining files to Update. If every file is already present,
    /// the scene is loaded straight away without any request.
    /// </summary>
    public void StartDownload(int Colorindex)
    {
        // Runs first so that a request from an earlier call is disposed before downLoadFile is
        // replaced below.
        StopDownload();
        currentColor = Colorindex;
        initVariable();
        // Sets the display name that the loading and progress messages use.
        GetColorName();
        if (labelObject != null)
        {
            NGUITools.SetActive(labelObject, true);
        }
        if (label != null)
        {
            label.text = "Loading for " + txtColorName + ". Please wait...";
        }
        SetAlertActive(false);

        // Nothing is started when either list is missing or empty, or when the two lists differ in
        // length.
        if (arrServerFilePath != null && arrServerFilePath.Length > 0 && arrMName != null && arrMName.Length > 0 && arrServerFilePath.Length == arrMName.Length)
        {
            for (int j = 0; j < arrMName.Length; j++)
            {
                // The shared index is set on every pass, so when the loop breaks it points at the
                // file whose request was just started.
                currentFileindex = j;

                // Example: in a 20-file list where the first three files exist, passes 0 to 2 find
                // them on disk. Pass 3 starts a request and breaks with the index at 3, so the
                // label reads 4/20.
                if (CheckFileInPersistant(arrMName [j]) == false)
                {
                    // If creating the request throws, the alert is shown instead of the exception
                    // leaving this method. In both cases the loop stops at the first missing file.
                    try
                    {
                        // The WWW request starts when it is constructed. The polling method then
                        // reads its progress, error and bytes each frame.
                        downLoadFile = new WWW(arrServerFilePath [currentFileindex]);
                        isDownloadActive = true;
                    } catch (Exception)
                    {
                        isDownloadActive = false;
                        SetAlertActive(true);
                    }
                    break;
                } else if (j == arrMName.Length - 1)// Last one
                {
                    StartCoroutine(LoadColorLevel());
                }
            }
        }
    }

    /// <summary>
    /// Starts the same colour again. Files saved on earlier attempts pass the existence check and
    /// are not fetched again.
    /// </summary>
    public void RetryDownload()
    {
        StartDownload(currentColor);
    }

    /// <summary>
    /// The WWW is disposed and the reference set to null, so this object stops polling it.
    /// </summary>
    public void StopDownload()
    {
        if (downLoadFile != null)
        {
            downLoadFile.Dispose();
        }
        downLoadFile = null;
        isDownloadActive = false;
        // Hides the alert and the progress label. StartDownload calls this method and then shows
        // the label again, so the label stays hidden only after an outside call.
        SetAlertActive(false);
        if (labelObject != null)
        {
            NGUITools.SetActive(labelObject, false);
        }
    }

    public void SetAlertActive(bool flag)
    {
        if (alertBox != null)
        {
            NGUITools.SetActive(alertBox, flag);
        }
    }

    /// <summary>
    /// Looks for the file by name in the persistent data folder. Any existing file with that name
    /// counts as already downloaded, whatever its contents.
    /// </summary>
    private bool CheckFileInPersistant(string fileName)
    {
        // Joined with a forward slash in the same way as the save path in the polling method, so
        // the check and the write refer to the same file.
        string path = Application.persistentDataPath + "/" + fileName;

        if (File.Exists(path))
        {
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// Called from Update on each frame while a download is active. A failed request stops polling
    /// and shows the alert. Otherwise the progress is recorded, and once the body has arrived it is
    /// written to disk and the next request is chosen, or the scene load is started after the last
    /// file.
    /// </summary>
    private void writeToPersistantDataPath(string mFileName, string serverFilePath)
    {
        try
        {
            // Rebuilt on every call from the name at the current index, so it matches the request
            // being polled.
            filenameInPersistentDataPath = Application.persistentDataPath + "/" + mFileName;

            if (downLoadFile != null)
            {
                // WWW sets error for network failures and failed HTTP responses; a finished request
                // with an empty body fails too. Polling stops and the user retries through the alert.
                if (downLoadFile.error != null || (downLoadFile.isDone && downLoadFile.bytes.Length == 0))
                {
                    // The request is disposed and cleared, so a later StopDownload or
                    // StartDownload finds nothing left to dispose.
                    isDownloadActive = false;
                    downLoadFile.Dispose();
                    downLoadFile = null;
                    SetAlertActive(true);
                } else
                {
                    txtInfoMsg = "Downloding Contents for " + txtColorName + " ... ";
                    // Stored for Update, which turns it into the percentage on the next frame.
                    currentProgress = downLoadFile.progress;
                    Debug.Log("Progress :- " + downLoadFile.progress);

                    // A completed response with zero bytes was taken as a failure above.
                    if (downLoadFile.isDone && downLoadFile.bytes.Length > 0)
                    {
                        // The write happens before the index moves on, so the file is saved under
                        // the name that belongs to the request that just finished.
                        File.WriteAllBytes(filenameInPersistentDataPath, downLoadFile.bytes);
                        downLoadFile.Dispose();
                        // In a 20-file list, index 19 is the last one: polling stops here and the
                        // scene load is started.
                        if (currentFileindex == arrMName.Length - 1)
                        {
                            txtPercent = "Loading for " + txtColorName + ". Please wait...";
                            isDownloadActive = false;
                            StartCoroutine(LoadColorLevel());
                        } else if (currentFileindex < arrMName.Length - 1)
                        {
                            // Moves to the next file and starts a request for it if it is missing.
                            // If it exists, the index moves one further and the file after it is
                            // requested directly. If the existing file was the last one, the scene
                            // is loaded instead. Example: with 20 files, finishing index 5 while
                            // index 6 exists leads to a request for index 7.
                            currentFileindex++;
                            if (CheckFileInPersistant(arrMName [currentFileindex]) == false)
                            {
                                // The finished request was disposed above and is replaced here, so
                                // only one request is polled at a time.
                                downLoadFile = new WWW(arrServerFilePath [currentFileindex]);
                            } else if (currentFileindex < arrMName.Length - 1)
                            {
                                currentFileindex++;
                                downLoadFile = new WWW(arrServerFilePath [currentFileindex]);

                            } else if (currentFileindex == arrMName.Length - 1)
                            {
                                txtPercent = "Loading for " + txtColorName + ". Please wait...";
                                isDownloadActive = false;
                                StartCoroutine(LoadColorLevel());
                            }
                        }
                    }
                }
            }
        } catch (Exception)
        {
            if (downLoadFile != null)
            {
                downLoadFile.Dispose();
            }
            downLoadFile = null;
            isDownloadActive = false;
            SetAlertActive(true);
        }
    }

    /// <summary>
    /// Fills the URL and file name arrays for the current colour. Each colour has 20 entries in
    /// both arrays, in the same order: four groups of two shade images followed by three other
    /// images. Each local name matches the last path segment of its URL, letter case included. A
    /// code that matches no case leaves both arrays unchanged.
    /// </summary>
    private void initVariable()
    {
        switch (currentColor)
        {
            case WHITE:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White1/white1shade1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White1/white1shade2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White1/white1image1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White1/white1image2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White1/white1image3.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White2/white2shade1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White2/white2shade2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White2/white2image1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White2/white2image2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White2/white2image3.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White3/white3shade1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White3/white3shade2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White3/white3image1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White3/white3image2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White3/white3image3.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White4/white4shade1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White4/white4shade2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White4/white4image1.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White4/white4image2.png",
                    "http://assets.example/server/videos/Bravalin/WhiteAR/White4/white4image3.png"
                };

                arrMName = new string[] {
                    "white1shade1.png",
                    "white1shade2.png",
                    "white1image1.png",
                    "white1image2.png",
                    "white1image3.png",
                    "white2shade1.png",
                    "white2shade2.png",
                    "white2image1.png",
                    "white2image2.png",
                    "white2image3.png",
                    "white3shade1.png",
                    "white3shade2.png",
                    "white3image1.png",
                    "white3image2.png",
                    "white3image3.png",
                    "white4shade1.png",
                    "white4shade2.png",
                    "white4image1.png",
                    "white4image2.png",
                    "white4image3.png"
                };
                break;

            case VIOLET:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet1/Violet1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet1/Violet1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet1/violet1image1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet1/violet1image2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet1/violet1image3.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet2/Violet2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet2/Violet2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet2/violet2image1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet2/violet2image2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet2/violet2image3.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet3/Violet3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet3/Violet3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet3/violet3image1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet3/violet3image2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet3/violet3image3.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet4/Violet4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet4/Violet4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet4/violet4image1.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet4/violet4image2.png",
                    "http://assets.example/server/videos/Bravalin/VioletAR/Violet4/violet4image3.png"
                };

                arrMName = new string[] {
                    "Violet1Shade1.png",
                    "Violet1Shade2.png",
                    "violet1image1.png",
                    "violet1image2.png",
                    "violet1image3.png",
                    "Violet2Shade1.png",
                    "Violet2Shade2.png",
                    "violet2image1.png",
                    "violet2image2.png",
                    "violet2image3.png",
                    "Violet3Shade1.png",
                    "Violet3Shade2.png",
                    "violet3image1.png",
                    "violet3image2.png",
                    "violet3image3.png",
                    "Violet4Shade1.png",
                    "Violet4Shade2.png",
                    "violet4image1.png",
                    "violet4image2.png",
                    "violet4image3.png"
                };
                break;

            case INDIGO:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo1/Indigo1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo1/Indigo1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo1/Indigo1Image1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo1/Indigo1Image2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo1/Indigo1Image3.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo2/Indigo2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo2/Indigo2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo2/indigo2image1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo2/indigo2image2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo2/indigo2image3.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo3/Indigo3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo3/Indigo3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo3/indigo3image1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo3/indigo3image2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo3/indigo3image3.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo4/Indigo4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo4/Indigo4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo4/indigo4image1.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo4/indigo4image2.png",
                    "http://assets.example/server/videos/Bravalin/IndigoAR/Indigo4/indigo4image3.png"
                };

                arrMName = new string[] {
                    "Indigo1Shade1.png",
                    "Indigo1Shade2.png",
                    "Indigo1Image1.png",
                    "Indigo1Image2.png",
                    "Indigo1Image3.png",
                    "Indigo2Shade1.png",
                    "Indigo2Shade2.png",
                    "indigo2image1.png",
                    "indigo2image2.png",
                    "indigo2image3.png",
                    "Indigo3Shade1.png",
                    "Indigo3Shade2.png",
                    "indigo3image1.png",
                    "indigo3image2.png",
                    "indigo3image3.png",
                    "Indigo4Shade1.png",
                    "Indigo4Shade2.png",
                    "indigo4image1.png",
                    "indigo4image2.png",
                    "indigo4image3.png"
                };
                break;


            case BLUE:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue1/Blue1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue1/Blue1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue1/blue1image1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue1/blue1image2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue1/blue1image3.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue2/Blue2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue2/Blue2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue2/blue2image1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue2/blue2image2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue2/blue2image3.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue3/Blue3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue3/Blue3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue3/blue3image1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue3/blue3image2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue3/blue3image3.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue4/Blue4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue4/Blue4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue4/blue4image1.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue4/blue4image2.png",
                    "http://assets.example/server/videos/Bravalin/BlueAR/Blue4/blue4image3.png"
                };

                arrMName = new string[] {
                    "Blue1Shade1.png",
                    "Blue1Shade2.png",
                    "blue1image1.png",
                    "blue1image2.png",
                    "blue1image3.png",
                    "Blue2Shade1.png",
                    "Blue2Shade2.png",
                    "blue2image1.png",
                    "blue2image2.png",
                    "blue2image3.png",
                    "Blue3Shade1.png",
                    "Blue3Shade2.png",
                    "blue3image1.png",
                    "blue3image2.png",
                    "blue3image3.png",
                    "Blue4Shade1.png",
                    "Blue4Shade2.png",
                    "blue4image1.png",
                    "blue4image2.png",
                    "blue4image3.png"
                };
                break;

            case GREEN:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green1/Green1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green1/Green1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green1/green1image1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green1/green1image2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green1/green1image3.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green2/Green2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green2/Green2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green2/green2image1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green2/green2image2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green2/green2image3.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green3/Green3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green3/Green3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green3/green3image1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green3/green3image2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green3/green3image3.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green4/Green4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green4/Green4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green4/green4image1.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green4/green4image2.png",
                    "http://assets.example/server/videos/Bravalin/GreenAR/Green4/green4image3.png"
                };

                arrMName = new string[] {
                    "Green1Shade1.png",
                    "Green1Shade2.png",
                    "green1image1.png",
                    "green1image2.png",
                    "green1image3.png",
                    "Green2Shade1.png",
                    "Green2Shade2.png",
                    "green2image1.png",
                    "green2image2.png",
                    "green2image3.png",
                    "Green3Shade1.png",
                    "Green3Shade2.png",
                    "green3image1.png",
                    "green3image2.png",
                    "green3image3.png",
                    "Green4Shade1.png",
                    "Green4Shade2.png",
                    "green4image1.png",
                    "green4image2.png",
                    "green4image3.png"
                };
                break;

            case YELLOW:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow1/Yellow1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow1/Yellow1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow1/yellow1image1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow1/yellow1image2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow1/yellow1image3.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow2/Yellow2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow2/Yellow2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow2/yellow2image1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow2/yellow2image2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow2/yellow2image3.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow3/Yellow3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow3/Yellow3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow3/yellow3image1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow3/yellow3image2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow3/yellow3image3.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow4/Yellow4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow4/Yellow4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow4/yellow4image1.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow4/yellow4image2.png",
                    "http://assets.example/server/videos/Bravalin/YellowAR/Yellow4/yellow4image3.png"
                };

                arrMName = new string[] {
                    "Yellow1Shade1.png",
                    "Yellow1Shade2.png",
                    "yellow1image1.png",
                    "yellow1image2.png",
                    "yellow1image3.png",
                    "Yellow2Shade1.png",
                    "Yellow2Shade2.png",
                    "yellow2image1.png",
                    "yellow2image2.png",
                    "yellow2image3.png",
                    "Yellow3Shade1.png",
                    "Yellow3Shade2.png",
                    "yellow3image1.png",
                    "yellow3image2.png",
                    "yellow3image3.png",
                    "Yellow4Shade1.png",
                    "Yellow4Shade2.png",
                    "yellow4image1.png",
                    "yellow4image2.png",
                    "yellow4image3.png"
                };
                break;

            case ORANGE:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange1/Orange1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange1/Orange1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange1/orange1image1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange1/orange1image2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange1/orange1image3.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange2/Orange2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange2/Orange2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange2/orange2image1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange2/orange2image2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange2/orange2image3.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange3/Orange3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange3/Orange3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange3/orange3image1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange3/orange3image2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange3/orange3image3.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange4/Orange4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange4/Orange4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange4/orange4image1.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange4/orange4image2.png",
                    "http://assets.example/server/videos/Bravalin/OrangeAR/Orange4/orange4image3.png"
                };

                arrMName = new string[] {
                    "Orange1Shade1.png",
                    "Orange1Shade2.png",
                    "orange1image1.png",
                    "orange1image2.png",
                    "orange1image3.png",
                    "Orange2Shade1.png",
                    "Orange2Shade2.png",
                    "orange2image1.png",
                    "orange2image2.png",
                    "orange2image3.png",
                    "Orange3Shade1.png",
                    "Orange3Shade2.png",
                    "orange3image1.png",
                    "orange3image2.png",
                    "orange3image3.png",
                    "Orange4Shade1.png",
                    "Orange4Shade2.png",
                    "orange4image1.png",
                    "orange4image2.png",
                    "orange4image3.png"
                };
                break;

            case RED:
                arrServerFilePath = new string[] {
                    "http://assets.example/server/videos/Bravalin/RedAR/Red1/Red1Shade1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red1/Red1Shade2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red1/red1image1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red1/red1image2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red1/red1image3.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red2/Red2Shade1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red2/Red2Shade2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red2/red2image1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red2/red2image2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red2/red2image3.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red3/Red3Shade1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red3/Red3Shade2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red3/red3image1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red3/red3image2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red3/red3image3.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red4/Red4Shade1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red4/Red4Shade2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red4/red4image1.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red4/red4image2.png",
                    "http://assets.example/server/videos/Bravalin/RedAR/Red4/red4image3.png"
                };

                arrMName = new string[] {
                    "Red1Shade1.png",
                    "Red1Shade2.png",
                    "red1image1.png",
                    "red1image2.png",
                    "red1image3.png",
                    "Red2Shade1.png",
                    "Red2Shade2.png",
                    "red2image1.png",
                    "red2image2.png",
                    "red2image3.png",
                    "Red3Shade1.png",
                    "Red3Shade2.png",
                    "red3image1.png",
                    "red3image2.png",
                    "red3image3.png",
                    "Red4Shade1.png",
                    "Red4Shade2.png",
                    "red4image1.png",
                    "red4image2.png",
                    "red4image3.png"
                };
                break;
        }
    }

    /// <summary>
    /// Waits fadeInterval seconds and then loads the current colour's scene by name; a code that
    /// matches no case loads nothing. It runs as a coroutine on this component, so it stops if the
    /// component's game object is deactivated or destroyed before the wait ends.
    /// </summary>
    private IEnumerator LoadColorLevel()
    {
        yield return new WaitForSeconds(fadeInterval);

        switch (currentColor)
        {
            case WHITE:
                // Each scene name must match a scene in the build settings for LoadLevel to find
                // it.
                Application.LoadLevel("WhiteScene");
                break;

            case VIOLET:
                Application.LoadLevel("VioletScene");
                break;

            case INDIGO:
                Application.LoadLevel("IndigoScene");
                break;

            case BLUE:
                Application.LoadLevel("BlueScene");
                break;

            case GREEN:
                Application.LoadLevel("GreenScene");
                break;

            case YELLOW:
                Application.LoadLevel("YellowScene");
                break;

            case ORANGE:
                Application.LoadLevel("OrangeScene");
                break;

            case RED:
                Application.LoadLevel("RedScene");
                break;
        }
    }

    /// <summary>
    /// Sets the display name used in the label messages, so it must run after currentColor is set.
    /// A code that matches no case leaves the previous name in place, which is empty on first use.
    /// </summary>
    private void GetColorName()
    {
        switch (currentColor)
        {
            case WHITE:
                txtColorName = "White";
                break;

            case VIOLET:
                txtColorName = "Violet";
                break;

            case INDIGO:
                txtColorName = "Indigo";
                break;

            case BLUE:
                txtColorName = "Blue";
                break;

            case GREEN:
                txtColorName = "Green";
                break;

            case YELLOW:
                txtColorName = "Yellow";
                break;

            case ORANGE:
                txtColorName = "Orange";
                break;

            case RED:
                txtColorName = "Red";
                break;
        }
    }
}
