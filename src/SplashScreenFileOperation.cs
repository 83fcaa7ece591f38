/*
 * Writes a small JSON record of app settings to a fixed file in the persistent data folder,
 * overwriting any earlier copy. The public WriteDetailsToFile stores an AppConstantsParser under
 * one header key and then serializes and writes it.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

public class SplashScreenFileOperation : MonoBehaviour {

	/// <summary>
	/// Key the settings object is stored under, so any reader must look it up by this name.
	/// </summary>
	const string JSON_HEADER = "splashScreenDetails";
	private bool isDownloadActive = false;
	private WWW wwwGetSplashScreenFile;
	private string deviceSplashScreenPath;
	private string fileName = "splashScreen";

	private static SplashScreenFileOperation splashScreenFileOperation=null;
	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static SplashScreenFileOperation getInstance(){
					
		if(splashScreenFileOperation == null){
			splashScreenFileOperation = new SplashScreenFileOperation();
				}
		return splashScreenFileOperation;
	}	
	
	/// <summary>
	/// Logs and drops the request once it is done or has failed, and clears isDownloadActive; the
	/// response body is not read.
	/// </summary>
	private void GetSplashScreenDetailsFromFile(){
		
		if(wwwGetSplashScreenFile!=null){
			
			if(wwwGetSplashScreenFile.error==null){
			
				if(wwwGetSplashScreenFile.isDone ){
					
					UnityEngine.Debug.Log("URL:-"+wwwGetSplashScreenFile.url+" ,Progress:- "+wwwGetSplashScreenFile.progress);
					wwwGetSplashScreenFile = null;
					isDownloadActive = false;
				}
			}else if(wwwGetSplashScreenFile.error!=null){
				
				wwwGetSplashScreenFile = null;
				isDownloadActive = false;
			}
		}
	}

	private void WriteDetailsToFile(JSON json)
	{
		try{
			UnityEngine.Debug.Log("Writing :- "+json.serialized);
			deviceSplashScreenPath=Application.persistentDataPath+"/"+fileName;
			File.WriteAllBytes(deviceSplashScreenPath, Encoding.UTF8.GetBytes((json.serialized)));
		}catch(Exception e){
			UnityEngine.Debug.Log("Erro Writing JSON to File:- "+e.Message);		
		}
	}

	/// <summary>
	/// Errors here go to ErrorMsg.New, whereas the private overload only logs them.
	/// </summary>
	public void WriteDetailsToFile(bool applyTheme,string currentClientName, string accessKey, string secreteKey)
	{
		JSON json=new JSON();
		try{
			json[JSON_HEADER] = new AppConstantsParser(applyTheme,currentClientName,accessKey,secreteKey);
			UnityEngine.Debug.Log("Writing :- "+JSON_HEADER);
			deviceSplashScreenPath=Application.persistentDataPath+"/"+fileName;
			File.WriteAllBytes(deviceSplashScreenPath, Encoding.UTF8.GetBytes((json.serialized)));
		}catch(Exception e){
			ErrorMsg.New("JSON parsing", e.Message);		
		}
	}
}
