/*
 * Downloads a fixed list of remote images one at a time and saves each one under its paired local
 * name in the app's persistent data folder. Start locks the screen to portrait and starts a
 * coroutine that loads scene 1 after two seconds. While isDownloadActive is set, Update redraws a
 * progress label every frame and then calls writeToPersistantDataPath. That method moves a single
 * WWW request through the two arrays using currentFileindex, and skips the next file if it is
 * already on disk. A failure shows alertBox, whose buttons call RetryDownload or ContinueApp to
 * leave the scene.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// All download state lives in instance fields, so one component drives one pass over the list.
/// </summary>
public class PredownloadScriptBravalin : MonoBehaviour
{
	/// <summary>
	/// Error dialog. It is shown when a download fails or finishes empty, or when saving throws.
	/// Both button handlers hide it again before they change scene.
	/// </summary>
	public GameObject alertBox;
	/// <summary>
	/// Download URLs. Entry i is fetched and written to disk under arrMName[i], so this array must
	/// keep the same length and order as arrMName. Only initVariable fills it.
	/// </summary>
	string[] arrServerFilePath;
	/// <summary>
	/// Local file names relative to Application.persistentDataPath, paired by index with
	/// arrServerFilePath. Its length is the bound used when advancing currentFileindex.
	/// </summary>
	string[] arrMName;
	/// <summary>
	/// Status line shown above the counter. It stays empty until the first frame in which the
	/// current request is running without error.
	/// </summary>
	private string txtInfoMsg = string.Empty;
	/// <summary>
	/// Percentage text, rebuilt by Update every frame from currentProgress.
	/// </summary>
	private string txtPercent = string.Empty;
	/// <summary>
	/// The single request in flight. It is null until the first call to writeToPersistantDataPath,
	/// and is disposed and replaced each time the index moves on.
	/// </summary>
	private WWW downLoadFile;
	/// <summary>
	/// Gates all per-frame download work in Update. While false, the label is not touched and no
	/// request is made.
	/// </summary>
	private Boolean isDownloadActive = false;
	/// <summary>
	/// Zero-based position, in both arrays, of the file being fetched now. Only
	/// writeToPersistantDataPath moves it, by one or two steps at a time.
	/// </summary>
	int currentFileindex = 0;
	/// <summary>
	/// Last progress value read from the request, from 0 to 1.
	/// </summary>
	float currentProgress = 0.0f;
	/// <summary>
	/// Runs once when the component starts. The scene change it schedules happens whether or not a
	/// download was begun.
	/// </summary>
	void Start ()
	{	
		// Sets portrait orientation for this scene and for later scenes, until something else
		// changes it.
		Screen.orientation=ScreenOrientation.Portrait;
		StartCoroutine(LoadMainMenuLevel());
	}

	/// <summary>
	/// Waits two seconds, then replaces the current scene with the one at build index 1. This is
	/// the same target as ContinueApp and a finished download.
	/// </summary>
	private IEnumerator LoadMainMenuLevel()
	{
		// WaitForSeconds counts scaled time, so if Time.timeScale is zero the scene load never
		// happens.
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Returns true only when a file of that name already exists directly under the persistent data
	/// folder. After a download finishes, this check decides whether the next file can be skipped.
	/// </summary>
	private bool CheckFileInPersistant(string fileName){

		string path = Application.persistentDataPath + "/" + fileName;
		
		if(System.IO.File.Exists(path)) {
						return true;				
		}else
		return false;
	}


	/// <summary>
	/// Called every frame. When a pass is active it refreshes the label first, then lets
	/// writeToPersistantDataPath advance the request by at most one step.
	/// </summary>
	void  Update (){ 
		
		if(isDownloadActive) {
			
			// One-based number for display. For example, with currentFileindex 4, 160 URLs and
			// currentProgress 0.374, the label shows the status line, then 5/160, then 37%.
			int count = currentFileindex+1;
			// This lookup happens by name every frame and outside any try block. The scene must
			// hold an object named DownloadNotification carrying a UILabel, or this line throws on
			// every frame.
			UILabel loaderPercentage=GameObject.Find("DownloadNotification").GetComponent<UILabel>();
			// RoundToInt sends halves to the even neighbour, so a progress of 0.125 gives 12%
			// rather than 13%.
			txtPercent= Mathf.RoundToInt(currentProgress* 100)+"%";
			loaderPercentage.text= txtInfoMsg+"\n\n"+count+"/"+arrServerFilePath.Length+"\n\n"+txtPercent;
			// Passes the current pair. The name is read here, before the call can advance the
			// index, so the bytes of a finished request are saved under the name that matches
			// their URL.
			writeToPersistantDataPath(arrMName[currentFileindex],arrServerFilePath[currentFileindex]);
		}
	} 


	
	/// <summary>
	/// Advances the download by one frame. It starts the first request, then watches the current
	/// one. When that request finishes with data, it writes the data to
	/// persistentDataPath/mFileName and either starts the next request or loads scene 1. The URL
	/// for each new request is read from arrServerFilePath at currentFileindex.
	/// </summary>
	void writeToPersistantDataPath(string mFileName, string serverFilePath) {

		// An exception here, such as a failed write, shows the alert and leaves the request and
		// index unchanged. The next frame then meets the same finished request and tries the write
		// again.
		try{
			// No folder is created, so the file goes straight into the persistent data folder.
			string path = Application.persistentDataPath + "/" + mFileName;
			
			if(downLoadFile!=null){
				
				// On error, or a finished request with an empty body, the alert is shown and the
				// request is kept, so every later frame shows the alert again until a button
				// changes scene.
				if(!(downLoadFile.error==null) || (downLoadFile.isDone && downLoadFile.bytes.Length == 0)){
					
					// NGUITools.SetActive turns on the dialog object together with its children.
					NGUITools.SetActive(alertBox,true);
					
					// Returning here keeps the index where it is, so no further file is requested
					// while the alert is shown.
					return;
				}else{
					
					// Set on every frame in which the request is healthy, including the frame
					// where it completes.
					txtInfoMsg="Downloding One Time Contents... ";
					// Still read after completion, when it is 1, so the label shows 100% for that
					// file.
					currentProgress=downLoadFile.progress;
					Debug.Log("Progress :- "+downLoadFile.progress);
					// A finished request with zero bytes was taken as an error above.
					if (downLoadFile.isDone && downLoadFile.bytes.Length > 0) {
						
						
						// Overwrites any file already at this path.
						System.IO.File.WriteAllBytes(path, downLoadFile.bytes);
						
						// The last pair is done, so the pass ends by loading scene 1. Execution
						// still continues to the next check, which is false at this index.
						if(currentFileindex==arrMName.Length-1){
							txtPercent= "Please wait...";
							
							
							Application.LoadLevel(1);		
						}
						
						// Moves to the next pair. If that file is already on disk it is skipped,
						// and the one after it is requested without checking whether it exists
						// too. For example, with 160 entries: after index 157 finishes, the index
						// becomes 158; if that file exists, the index jumps to 159 and 159 is
						// fetched even if it is present.
						if(currentFileindex<arrMName.Length-1)
						{
							currentFileindex+=1;
							if(CheckFileInPersistant(arrMName[currentFileindex])){
								if(currentFileindex<arrMName.Length-1)
								{
									currentFileindex+=1;
									// Frees the finished request before replacing it.
									downLoadFile.Dispose();
									downLoadFile = new WWW(arrServerFilePath[currentFileindex]);	
								}else if(currentFileindex == arrMName.Length -1)
								{
									// Reached when the skipped file is the last one, so the pass
									// ends without a further request.
									txtPercent = "Please wait...";
									Application.LoadLevel(1);
								}
							}else{
								// The next file is missing from disk, so it is fetched.
								downLoadFile.Dispose();
								downLoadFile = new WWW(arrServerFilePath[currentFileindex]);
							}
						}
					}
				}
				
			}else{
				// First call of a pass. It starts the request for the current index; progress
				// reporting and writing begin on later frames.
				downLoadFile = new WWW(arrServerFilePath[currentFileindex]);
				
			}
		}catch (Exception){
			// The alert stays up until one of its buttons changes scene.
			NGUITools.SetActive(alertBox,true);			
		} 

	}

	/// <summary>
	/// Button handler for the alert: hides it and loads the scene at build index 0.
	/// </summary>
	public void RetryDownload(){
		
		NGUITools.SetActive(alertBox,false);
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Button handler for the alert: hides it and goes on to scene 1 with whatever files have been
	/// saved so far.
	/// </summary>
	public void ContinueApp(){
		
		NGUITools.SetActive(alertBox,false);
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Fills both arrays in matching order, five entries per group: two shade files, then three
	/// image files. It must run before isDownloadActive becomes true, because Update and
	/// writeToPersistantDataPath index both arrays.
	/// </summary>
	void initVariable(){
		//Server Image Path
		arrServerFilePath= new string[]{ /*Indigo1 Schemes */ "http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo1/Indigo1Shade1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo1/Indigo1Shade2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo1/Indigo1Image1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo1/Indigo1Image2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo1/Indigo1Image3.png", 

/*Indigo2 Schemes */ 
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo2/Indigo2Shade1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo2/Indigo2Shade2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo2/indigo2image1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo2/indigo2image2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo2/indigo2image3.png",

/*Indigo3 Schemes */
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo3/Indigo3Shade1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo3/Indigo3Shade2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo3/indigo3image1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo3/indigo3image2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo3/indigo3image3.png",


/*Indigo4 Schemes */
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo4/Indigo4Shade1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo4/Indigo4Shade2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo4/indigo4image1.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo4/indigo4image2.png",
"http://media.example/msserver/videos/Bravalin/IndigoAR/Indigo4/indigo4image3.png",


/*White1 Schemes */
"http://media.example/msserver/videos/Bravalin/WhiteAR/White1/white1shade1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White1/white1shade2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White1/white1image1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White1/white1image2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White1/white1image3.png",

/*White2 Schemes */
"http://media.example/msserver/videos/Bravalin/WhiteAR/White2/white2shade1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White2/white2shade2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White2/white2image1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White2/white2image2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White2/white2image3.png",

/*White3 Schemes */
"http://media.example/msserver/videos/Bravalin/WhiteAR/White3/white3shade1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White3/white3shade2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White3/white3image1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White3/white3image2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White3/white3image3.png",

/*White4 Schemes */
"http://media.example/msserver/videos/Bravalin/WhiteAR/White4/white4shade1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White4/white4shade2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White4/white4image1.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White4/white4image2.png",
"http://media.example/msserver/videos/Bravalin/WhiteAR/White4/white4image3.png",


/*Violet1 Schemes */
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet1/Violet1Shade1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet1/Violet1Shade2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet1/violet1image1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet1/violet1image2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet1/violet1image3.png",

/*Violet2 Schemes */
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet2/Violet2Shade1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet2/Violet2Shade2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet2/violet2image1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet2/violet2image2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet2/violet2image3.png",

/*Violet3 Schemes */
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet3/Violet3Shade1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet3/Violet3Shade2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet3/violet3image1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet3/violet3image2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet3/violet3image3.png",

/*Violet4 Schemes */
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet4/Violet4Shade1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet4/Violet4Shade2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet4/violet4image1.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet4/violet4image2.png",
"http://media.example/msserver/videos/Bravalin/VioletAR/Violet4/violet4image3.png",



/*Blue1 Schemes */
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue1/Blue1Shade1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue1/Blue1Shade2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue1/blue1image1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue1/blue1image2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue1/blue1image3.png",

/*Blue2 Schemes */
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue2/Blue2Shade1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue2/Blue2Shade2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue2/blue2image1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue2/blue2image2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue2/blue2image3.png",

/*Blue3 Schemes */
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue3/Blue3Shade1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue3/Blue3Shade2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue3/blue3image1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue3/blue3image2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue3/blue3image3.png",

/*Blue4 Schemes */
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue4/Blue4Shade1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue4/Blue4Shade2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue4/blue4image1.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue4/blue4image2.png",
"http://media.example/msserver/videos/Bravalin/BlueAR/Blue4/blue4image3.png",


/*Green1 Schemes */
"http://media.example/msserver/videos/Bravalin/GreenAR/Green1/Green1Shade1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green1/Green1Shade2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green1/green1image1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green1/green1image2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green1/green1image3.png",

/*Green2 Schemes */
"http://media.example/msserver/videos/Bravalin/GreenAR/Green2/Green2Shade1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green2/Green2Shade2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green2/green2image1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green2/green2image2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green2/green2image3.png",

/*Green3 Schemes */
"http://media.example/msserver/videos/Bravalin/GreenAR/Green3/Green3Shade1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green3/Green3Shade2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green3/green3image1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green3/green3image2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green3/green3image3.png",

/*Green4 Schemes */
"http://media.example/msserver/videos/Bravalin/GreenAR/Green4/Green4Shade1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green4/Green4Shade2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green4/green4image1.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green4/green4image2.png",
"http://media.example/msserver/videos/Bravalin/GreenAR/Green4/green4image3.png",

/*Orange1 Schemes */
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange1/Orange1Shade1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange1/Orange1Shade2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange1/orange1image1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange1/orange1image2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange1/orange1image3.png",

/*Orange2 Schemes */
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange2/Orange2Shade1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange2/Orange2Shade2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange2/orange2image1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange2/orange2image2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange2/orange2image3.png",

/*Orange3 Schemes */
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange3/Orange3Shade1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange3/Orange3Shade2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange3/orange3image1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange3/orange3image2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange3/orange3image3.png",

/*Orange4 Schemes */
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange4/Orange4Shade1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange4/Orange4Shade2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange4/orange4image1.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange4/orange4image2.png",
"http://media.example/msserver/videos/Bravalin/OrangeAR/Orange4/orange4image3.png",

/*Red1 Schemes */
"http://media.example/msserver/videos/Bravalin/RedAR/Red1/Red1Shade1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red1/Red1Shade2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red1/red1image1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red1/red1image2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red1/red1image3.png",

/*Red2 Schemes */
"http://media.example/msserver/videos/Bravalin/RedAR/Red2/Red2Shade1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red2/Red2Shade2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red2/red2image1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red2/red2image2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red2/red2image3.png",

/*Red3 Schemes */
"http://media.example/msserver/videos/Bravalin/RedAR/Red3/Red3Shade1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red3/Red3Shade2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red3/red3image1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red3/red3image2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red3/red3image3.png",

/*Red4 Schemes */
"http://media.example/msserver/videos/Bravalin/RedAR/Red4/Red4Shade1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red4/Red4Shade2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red4/red4image1.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red4/red4image2.png",
"http://media.example/msserver/videos/Bravalin/RedAR/Red4/red4image3.png",

/*Yellow1 Schemes */
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow1/Yellow1Shade1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow1/Yellow1Shade2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow1/yellow1image1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow1/yellow1image2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow1/yellow1image3.png",

/*Yellow2 Schemes */
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow2/Yellow2Shade1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow2/Yellow2Shade2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow2/yellow2image1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow2/yellow2image2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow2/yellow2image3.png",

/*Yellow3 Schemes */
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow3/Yellow3Shade1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow3/Yellow3Shade2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow3/yellow3image1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow3/yellow3image2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow3/yellow3image3.png",

/*Yellow4 Schemes */
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow4/Yellow4Shade1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow4/Yellow4Shade2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow4/yellow4image1.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow4/yellow4image2.png",
"http://media.example/msserver/videos/Bravalin/YellowAR/Yellow4/yellow4image3.png"
}; 

		//Persistant Image Path from device pool
		arrMName = new string[]{ /*Indigo1 Schemes */ "Indigo1Shade1.png","Indigo1Shade2.png","Indigo1Image1.png","Indigo1Image2.png","Indigo1Image3.png",
			"Indigo2Shade1.png","Indigo2Shade2.png","indigo2image1.png","indigo2image2.png","indigo2image3.png",
			"Indigo3Shade1.png","Indigo3Shade2.png","indigo3image1.png","indigo3image2.png","indigo3image3.png",
			"Indigo4Shade1.png","Indigo4Shade2.png","indigo4image1.png","indigo4image2.png","indigo4image3.png",
			
			/*White1 Schemes */
			"white1shade1.png","white1shade2.png","white1image1.png","white1image2.png","white1image3.png",
			
			/*White2 Schemes */
			"white2shade1.png","white2shade2.png","white2image1.png","white2image2.png","white2image3.png",
			
			/*White3 Schemes */
			"white3shade1.png","white3shade2.png","white3image1.png","white3image2.png","white3image3.png",
			
			/*White4 Schemes */
			"white4shade1.png","white4shade2.png","white4image1.png","white4image2.png","white4image3.png",
			
			
			/*Violet1 Schemes */
			"Violet1Shade1.png","Violet1Shade2.png","violet1image1.png","violet1image2.png","violet1image3.png",
			
			/*Violet2 Schemes */
			"Violet2Shade1.png","Violet2Shade2.png","violet2image1.png","violet2image2.png","violet2image3.png",
			
			/*Violet3 Schemes */
			"Violet3Shade1.png","Violet3Shade2.png","violet3image1.png","violet3image2.png","violet3image3.png",
			
			/*Violet4 Schemes */
			"Violet4Shade1.png","Violet4Shade2.png","violet4image1.png","violet4image2.png","violet4image3.png",
			
			
			
			/*Blue1 Schemes */
			"Blue1Shade1.png","Blue1Shade2.png","blue1image1.png","blue1image2.png","blue1image3.png",
			
			/*Blue2 Schemes */
			"Blue2Shade1.png","Blue2Shade2.png","blue2image1.png","blue2image2.png","blue2image3.png",
			
			/*Blue3 Schemes */
			"Blue3Shade1.png","Blue3Shade2.png","blue3image1.png","blue3image2.png","blue3image3.png",
			
			/*Blue4 Schemes */
			"Blue4Shade1.png","Blue4Shade2.png","blue4image1.png","blue4image2.png","blue4image3.png",
			
			
			/*Green1 Schemes */
			"Green1Shade1.png","Green1Shade2.png","green1image1.png","green1image2.png","green1image3.png",
			
			/*Green2 Schemes */
			"Green2Shade1.png","Green2Shade2.png","green2image1.png","green2image2.png","green2image3.png",
			
			/*Green3 Schemes */
			"Green3Shade1.png","Green3Shade2.png","green3image1.png","green3image2.png","green3image3.png",
			
			/*Green4 Schemes */
			"Green4Shade1.png","Green4Shade2.png","green4image1.png","green4image2.png","green4image3.png",
			
			/*Orange1 Schemes */
			"Orange1Shade1.png","Orange1Shade2.png","orange1image1.png","orange1image2.png","orange1image3.png",
			
			/*Orange2 Schemes */
			"Orange2Shade1.png","Orange2Shade2.png","orange2image1.png","orange2image2.png","orange2image3.png",
			
			/*Orange3 Schemes */
			"Orange3Shade1.png","Orange3Shade2.png","orange3image1.png","orange3image2.png","orange3image3.png",
			
			/*Orange4 Schemes */
			"Orange4Shade1.png","Orange4Shade2.png","orange4image1.png","orange4image2.png","orange4image3.png",
			
			/*Red1 Schemes */
			"Red1Shade1.png","Red1Shade2.png","red1image1.png","red1image2.png","red1image3.png",
			
			/*Red2 Schemes */
			"Red2Shade1.png","Red2Shade2.png","red2image1.png","red2image2.png","red2image3.png",
			
			/*Red3 Schemes */
			"Red3Shade1.png","Red3Shade2.png","red3image1.png","red3image2.png","red3image3.png",
			
			/*Red4 Schemes */
			"Red4Shade1.png","Red4Shade2.png","red4image1.png","red4image2.png","red4image3.png",

			/*Yellow1 Schemes */
			"Yellow1Shade1.png","Yellow1Shade2.png","yellow1image1.png","yellow1image2.png","yellow1image3.png",
			
			/*Yellow2 Schemes */
			"Yellow2Shade1.png","Yellow2Shade2.png","yellow2image1.png","yellow2image2.png","yellow2image3.png",
			
			/*Yellow3 Schemes */
			"Yellow3Shade1.png","Yellow3Shade2.png","yellow3image1.png","yellow3image2.png","yellow3image3.png",
			
			/*Yellow4 Schemes */
			"Yellow4Shade1.png","Yellow4Shade2.png","yellow4image1.png","yellow4image2.png","yellow4image3.png"
		};

	}
}
