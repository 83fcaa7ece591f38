/*
 * Holds one saved video record and converts it to and from a flat JSON object, with one key for
 * each of its five fields. toJSON(array) wraps the per-record objects under "savedVideosDetails",
 * and Array turns a JSON[] back into records, in order, through the explicit operator. Unlike
 * Saved3DParser, nothing is nested and no GameObject is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavedVideoParser
{
	private const string VIDEO_URL             = "videoUrl";
	private const string TEXTURE_URL           = "textureUrl";
	/// <summary>
	/// The key text is what gets stored, so writer and reader only match while both use this exact
	/// string.
	/// </summary>
	private const string IS_VIDEO_DOWNOADED    = "isVideoDownloaded";
	
	private const string TARGET_NAME           = "targetName";
	private const string CLIENT_NAME           = "clientName";
	
	/// <summary>
	/// Used only by toJSON(array). Array expects the inner JSON[] and not this wrapper object.
	/// </summary>
	private const string JSON_HEADER           = "savedVideosDetails";
	
	private string VideoUrl;
	private string TextureUrl;
	private bool IsVideoDownloaded;
	
	private string TargetName;
	private string ClientName;
		
	public SavedVideoParser(string videoUrl, string textureUrl, bool isVideoDownloaded, string targetName, string clientName) {
		VideoUrl          = videoUrl;
		TextureUrl        = textureUrl;
		IsVideoDownloaded = isVideoDownloaded;
		
		TargetName        = targetName;
		ClientName        = clientName;
	}
	
	public string getVideoUrl() {
		return VideoUrl;
	}
	public string getTextureUrl() {
		return TextureUrl;
	}
	public bool getIsVideoDownloaded() {
		return IsVideoDownloaded;
	}
	public string getTargetName() {
		return TargetName;
	}
	public string getClientName() {
		return ClientName;
	}
	
	/// <summary>
	/// Converts the specified SavedVideoParser array to JSON
	/// </summary>
	/// <param name="mParserArray">MParser array.</param>
	public static JSON toJSON(SavedVideoParser[] mParserArray) {
		JSON mainJSON = new JSON();
		// An empty input still yields the header key, holding a zero-length array.
		JSON []jsonArray = new JSON[mParserArray.Length];
		for(int i=0;i<mParserArray.Length;i++) {
			jsonArray[i] = toJSON(mParserArray[i]);
		}
		mainJSON[JSON_HEADER] = jsonArray;
		return mainJSON;
	}
	
	/// <summary>
	/// Converts the specified SavedVideoParser to JSON
	/// </summary>
	/// <param name="value">Value.</param>
	/// 
	public static JSON toJSON(SavedVideoParser value) {
		JSON mainJSON = new JSON();
		
		mainJSON[VIDEO_URL]           = value.VideoUrl;
		mainJSON[TEXTURE_URL]         = value.TextureUrl;
		// The bool is written as is and read back with ToBoolean in the explicit operator.
		mainJSON[IS_VIDEO_DOWNOADED]  = value.IsVideoDownloaded;
		
		mainJSON[TARGET_NAME]         = value.TargetName;
		mainJSON[CLIENT_NAME]         = value.ClientName;
		
		return mainJSON;
	}
	
	/// <summary>
	/// Convert the specified array JSON[] to SavedVideo[]
	/// </summary>
	/// <param name="array">Array.</param>
	public static SavedVideoParser[] Array(JSON[] array) {
		// Order is kept: element i of the input becomes record i.
		List<SavedVideoParser> mParserArray = new List<SavedVideoParser>();
		for(int i=0; i<array.Length ;i++) {
			mParserArray.Add((SavedVideoParser)array[i]);
		}
		return mParserArray.ToArray();
	}
	
	/// <summary>
	/// Converts the specified SavedVideo to JSON
	/// </summary>
	/// <returns>The to JSON.</returns>
	/// <param name="value">Value.</param>
	public static implicit operator JSON(SavedVideoParser value) {
		// Same output as toJSON(value), written separately, so both must change together when a
		// key is added or renamed.
		JSON mainJSON = new JSON();
		
		mainJSON[VIDEO_URL]           = value.VideoUrl;
		mainJSON[TEXTURE_URL]         = value.TextureUrl;
		mainJSON[IS_VIDEO_DOWNOADED]  = value.IsVideoDownloaded;
		
		mainJSON[TARGET_NAME]         = value.TargetName;
		mainJSON[CLIENT_NAME]         = value.ClientName;
		
		return mainJSON;
	}
	
	/// <summary>
	/// Converts the specified JSON to SavedVideo
	/// </summary>
	/// <returns>The to my parser.</returns>
	/// <param name="value">Value.</param>
	public static explicit operator SavedVideoParser(JSON value) {
		
		// Reads the five keys from the flat object and passes them in the constructor's parameter
		// order.
		return new SavedVideoParser(value.ToString(VIDEO_URL), value.ToString(TEXTURE_URL), value.ToBoolean(IS_VIDEO_DOWNOADED), value.ToString(TARGET_NAME), value.ToString(CLIENT_NAME));
		
	}
}
