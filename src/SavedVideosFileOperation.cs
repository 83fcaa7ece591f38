/*
 * Maintains the saved-videos JSON file in persistent storage by adding new entries and rewriting
 * it after deletions. When the file is missing, WriteVideosToFile writes a one-entry array.
 * Otherwise it keeps the new entry in mParser and starts a read, which Update polls until
 * AddVideoDetailsToFile can merge the entry and write the whole array back. An entry counts as a
 * duplicate when its texture URL matches an existing one. getInstance creates a single instance on
 * a new GameObject when first needed.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;

public class SavedVideosFileOperation : MonoBehaviour
{

    string fileName = "savedVideos";
    private string JSON_HEADER = "savedVideosDetails";
    string deviceSavedVideosPath;
    WWW wwwGetFile;
    bool isDownloadActive;
    SavedVideoParser mParser;
    /// <summary>
    /// Reset for each merge, and set when an existing entry has the same texture URL as mParser.
    /// </summary>
    bool isFoundDuplicate;

    private static SavedVideosFileOperation saveVideoDetails = null;

    public static SavedVideosFileOperation getInstance()
    {
        if (saveVideoDetails == null)
        {
            // A host GameObject is needed so that Update runs and polls the read.
            saveVideoDetails = new GameObject("SavedVideosFileOperation").AddComponent<SavedVideosFileOperation>();
        }
        return saveVideoDetails;
    }

    // Use this for initialization
    void Start()
	{
        
    }
	
	// Update is called once per frame
	void Update()
	{
        if (isDownloadActive)
        {
            GetVideoDetailsFromFile();
        }
    }

    /// <summary>
    /// Only one append can be pending at a time: a further call before the read finishes replaces
    /// both mParser and the request.
    /// </summary>
    public void WriteVideosToFile(string videoUrl, string savedTextureUrl, bool isSaveToDevice, string targetName, string clientName)
    {
        JSON jsonInfo = new JSON();
        
        if (CheckFileInPersistant(fileName))
        {
            try
            {
                // Round-trips the new entry through JSON to get the SavedVideoParser that is kept
                // in mParser for the merge.
                jsonInfo[JSON_HEADER] = (JSON)new SavedVideoParser(videoUrl, savedTextureUrl, isSaveToDevice, targetName, clientName);
                Debug.Log("asdasd:- " + jsonInfo.serialized);
                mParser = (SavedVideoParser)jsonInfo.ToJSON(JSON_HEADER);
            }
            catch (Exception e)
            {
                ErrorMsg.New("JSON parsing", e.Message);
            }
            wwwGetFile = new WWW("file://" + Application.persistentDataPath + "/" + fileName);
            isDownloadActive = true;

        }
        else
        {
            // A new file holds a one-element array under JSON_HEADER, the same layout that
            // ParseVideo and the list screen read back.
            jsonInfo[JSON_HEADER] = new JSON[] { new SavedVideoParser(videoUrl, savedTextureUrl, isSaveToDevice, targetName, clientName) };
           WriteVideoDetailsToFile(jsonInfo);
        }

        
    }

    void GetVideoDetailsFromFile()
    {
        if (wwwGetFile != null)
        {
            if (wwwGetFile.error == null && wwwGetFile.isDone)
            {
                Debug.Log("URL:-" + wwwGetFile.url + " ,Progress:- " + wwwGetFile.progress);
                AddVideoDetailsToFile(wwwGetFile.text);
                wwwGetFile = null;
                isDownloadActive = false;
            }
            else if (wwwGetFile.error != null)
            {
                // On a read error the pending entry is dropped and nothing is written.
                wwwGetFile = null;
                isDownloadActive = false;
            }
        }
    }

    //write Json to file
    void WriteVideoDetailsToFile(JSON json)
    {
        try
        {
            Debug.Log("Writing :- " + json.serialized);
            deviceSavedVideosPath = Application.persistentDataPath + "/" + fileName;
            // Replaces the whole file with the UTF-8 JSON text; any exception is only logged.
            File.WriteAllBytes(deviceSavedVideosPath, Encoding.UTF8.GetBytes(json.serialized));
        }
        catch (Exception e) { Debug.Log("Erro Writing JSON to File:- " + e.Message); }

    }

    //reading data from file, adding additional data and writing into file
    void AddVideoDetailsToFile(string strVideo)
    {
        isFoundDuplicate = false;
        // For text that does not parse, ParseVideo returns null, so nothing is written and the
        // file keeps its old content.
        ArrayList alVideo= ParseVideo(strVideo);
        if (alVideo == null)
        {
            return;
        }
        foreach (object obj in alVideo)
        {
            SavedVideoParser parser = (SavedVideoParser)obj;
            // Matching is by texture URL alone, so an entry with the same thumbnail URL blocks the
            // append even if its video differs.
            if (parser.getTextureUrl().Equals(mParser.getTextureUrl()))
            {
                isFoundDuplicate = true;
                Debug.Log("Duplicate Entry :" + parser.getTextureUrl());
                break;
            } else {
                Debug.Log("GOt this :" + parser.getTextureUrl());
            }
        }
        
            if (!isFoundDuplicate)
            {
            Debug.Log("Adding new Entry.");
                alVideo.Add(mParser);
            }
            SavedVideoParser[] savedVideoArray = new SavedVideoParser[alVideo.Count];
            alVideo.CopyTo(savedVideoArray);
            JSON jsonArray = SavedVideoParser.toJSON(savedVideoArray);
            Debug.Log("JSON dsfsdf :- " + jsonArray.serialized);
            WriteVideoDetailsToFile(jsonArray);
       
      

        
    }

    //Remove items from adding the array list
    public void DeleteVideoDetailsFromFile(ArrayList SavedVideoParserArrayList)
    {
        // The list holds the entries to keep, and the file is replaced by exactly these;
        // ToggleVideoDeleteMode passes the rows that were not selected.
        SavedVideoParser[] savedVideoArray = new SavedVideoParser[SavedVideoParserArrayList.Count];
        SavedVideoParserArrayList.CopyTo(savedVideoArray);
        JSON jsonArray = SavedVideoParser.toJSON(savedVideoArray);
        Debug.Log("JSON DeleteVideoDetailsFromFile :- " + jsonArray.serialized);
        WriteVideoDetailsToFile(jsonArray);
    }

    /// <summary>
    /// Returns the entries in file order, or null after reporting a parse error.
    /// </summary>
    ArrayList ParseVideo(string str)
    {
        ArrayList arrayListVideo = new ArrayList();
        JSON j = new JSON();

        SavedVideoParser[] videoArray = null;
        try
        {
            j.serialized = str;
            JSON[] jsonArray = j.ToArray<JSON>(JSON_HEADER);
            videoArray = SavedVideoParser.Array(jsonArray);
            foreach (SavedVideoParser parser in videoArray)
            {
                arrayListVideo.Add(parser);
            }
            
            
        }
        catch (Exception e)
        {
            ErrorMsg.New("JSON parsing", e.Message);
            return null;
        }
        return arrayListVideo;
    }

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
    void ReadVideoDetailsToArray(string str)
    {
    }
}
