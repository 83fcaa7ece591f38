/*
 * Holds one saved AR placement record and converts it to and from the JSON type. toJSON(value) and
 * the implicit operator build the same two-level object: "arType" and "targetName" at the top,
 * with everything else nested under "3dDetails". The explicit operator reads that shape back
 * through the constructor. Array and toJSON(array) handle lists, and only the latter wraps its
 * result under "saved3DDetails". Every construction, including each conversion from JSON, creates
 * a scene GameObject named "temp", and nothing in this class destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Record of one saved 3D placement for an image target. Position, scale and rotation are held on
/// a Transform of a GameObject made in the constructor; the saved scale in a plain field.
/// </summary>
public class Saved3DParser
{
	private const string AR_TYPE               = "arType";
	private const string TARGET_NAME           = "targetName";
	
	/// <summary>
	/// Key of the nested object that holds every field except arType and targetName.
	/// </summary>
	private const string THREE_D_DETAILS       = "3dDetails";
	private const string BUNDLE_URL            = "bundleUrl";
	private const string ASSET_NAME            = "assetName";
	private const string DLL_FILE_URL          = "dllFileUrl";
	private const string DLL_FILE_NAME         = "dllFileName";
	private const string CLASS_NAME            = "classNames";
	private const string THREE_D_TYPE_INDEX    = "typeIndex";
	/// <summary>
	/// Written and read under the key "imageUrl", and holds ImageUrl.
	/// </summary>
	private const string THREE_D_TEXTURE_URL   = "imageUrl";
	private const string THREE_D_ANIMATION_NAME= "animationName";
	private const string THREE_D_WEB_URL       = "webUrl";
	private const string THREE_D_SCALE   	   = "localScale";
	private const string THREE_D_POSITION      = "position";
	private const string THREE_D_ROTATION      = "rotation";	
	/// <summary>
	/// Saved scale has its own key, separate from "localScale", so both values survive a round
	/// trip.
	/// </summary>
	private const string THREE_D_SCALE_SAVED   = "savedScale";

	
	/// <summary>
	/// Used only by toJSON(array). Array takes the inner JSON[] and not this wrapper object.
	/// </summary>
	private const string JSON_HEADER = "saved3DDetails";
	
	/// <summary>
	/// The getters below return zero values when this is null, or when the object has been
	/// destroyed, since Unity's == treats destroyed objects as null.
	/// </summary>
	public GameObject gameObj;
	
	private string ArType;
	private string TargetName;
	
	private string BundleUrl;
	private string AssetName;
	private string DllFileUrl;
	private string DllFileName;
	private string []ClassName;
	private int TypeIndex;
	private string ImageUrl;
	private string WebUrl;
	private string AnimationName;
	private Vector3 Position;
	private Vector3 LocalScale;
	private Quaternion Rotation;
	private Vector3 SavedScale;
	
	
	public Saved3DParser(string arType, string targetName, 
	                     string bundleUrl, string assetName, string dllFileUrl, string dllFileName, 
	                     string[] className, int typeIndex,string imageUrl, string webUrl, string animationName, 
	                     Vector3 position, Vector3 localScale, Quaternion rotation, Vector3 savedScale) {
		// The constructor creates a root GameObject in the active scene. The caller owns it and
		// must destroy it to remove it.
		gameObj = new GameObject("temp");
		ArType = arType;
		TargetName = targetName;
		
		BundleUrl = bundleUrl;
		
		AssetName = assetName;
		DllFileUrl = dllFileUrl;
		DllFileName = dllFileName;
		ClassName = className;
		
		TypeIndex = typeIndex;
		
		ImageUrl = imageUrl;
		WebUrl = webUrl;
		AnimationName = animationName;
		
		// The object has no parent, so the world position and rotation set here equal its local
		// values.
		gameObj.transform.position =position;
		gameObj.transform.localScale = localScale;
		gameObj.transform.rotation = rotation;
		SavedScale = savedScale;
	}
	
	public string getArType() {
		return ArType;
	}
	public string getTargetName() {
		return TargetName;
	}
	public string getBundleUrl() {
		return BundleUrl;
	}
	public string getAssetName() {
		return AssetName;
	}
	public string getDllFileUrl() {
		return DllFileUrl;
	}
	public string getDllFileName() {
		return DllFileName;
	}
	public string[] getClassName() {
		return ClassName;
	}
	public int getTypeIndex() {
		return TypeIndex;
	}
	public string getImageUrl() {
		return ImageUrl;
	}
	public string getWebUrl() {
		return WebUrl;
	}
	public string getAnimationName() {
		return AnimationName;
	}
	
	public Vector3 getPosition() {
		if(gameObj != null) {
			return gameObj.transform.position;
		}
		return new Vector3(0f, 0f, 0f);
	}
	public Vector3 getScale() {
		if(gameObj != null) {
			return gameObj.transform.localScale;
		}
		return new Vector3(0f, 0f, 0f);
	}
	public Quaternion getRotation() {
		if(gameObj != null) {
			return gameObj.transform.rotation;
		}
		// The fallback has all four components at zero, unlike Quaternion.identity, which is
		// (0,0,0,1).
		return new Quaternion(0f,0f,0f,0f);
	}
	/// <summary>
	/// SavedScale is a plain field, yet it is returned only while gameObj exists, which matches the
	/// fallback of the other transform getters.
	/// </summary>
	public Vector3 getSavedScale() {
		if(gameObj != null) {
			return SavedScale;
		}
		return new Vector3(0f, 0f, 0f);
	}	
	
	/// <summary>
	/// Convert the specified array JSON[] to Saved3DParser[]
	/// </summary>
	/// <param name="array">Array.</param>
	public static Saved3DParser[] Array(JSON[] array) {
		// Each element is converted with the explicit operator, and order is kept. A 3-element
		// input yields 3 records and creates 3 GameObjects.
		List<Saved3DParser> mParserArray = new List<Saved3DParser>();
		for(int i=0; i<array.Length ;i++) {
			mParserArray.Add((Saved3DParser)array[i]);
		}
		return mParserArray.ToArray();
	}
	
	/// <summary>
	/// Converts the specified Saved3DParser[] array to JSON
	/// </summary>
	/// <param name="mParserArray">MParser array.</param>
	public static JSON toJSON(Saved3DParser[] mParserArray) {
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
	/// Converts the specified Saved3DParser to JSON
	/// </summary>
	/// <param name="value">Value.</param>
	/// 
	public static JSON toJSON(Saved3DParser value) {
		JSON mainJSON = new JSON();
		
		// Only these two keys sit at the top level. Everything else goes into the nested object.
		mainJSON[AR_TYPE]            = value.ArType;
		mainJSON[TARGET_NAME]        = value.TargetName;
		
		JSON threeDJSON = new JSON();
		
		threeDJSON[BUNDLE_URL]             = value.BundleUrl;
		threeDJSON[ASSET_NAME]             = value.AssetName;	
		threeDJSON[DLL_FILE_URL]           = value.DllFileUrl;
		threeDJSON[DLL_FILE_NAME]          = value.DllFileName;
		// The whole string array is stored under "classNames", and the explicit operator reads it
		// back with ToArray<string>.
		threeDJSON[CLASS_NAME]	           = value.ClassName;
		threeDJSON[THREE_D_TYPE_INDEX]	   = value.TypeIndex;
		threeDJSON[THREE_D_TEXTURE_URL]	   = value.ImageUrl;	
		threeDJSON[THREE_D_ANIMATION_NAME] = value.AnimationName;
		threeDJSON[THREE_D_WEB_URL]        = value.WebUrl;
		// Vector3 and Quaternion become JSON through the JSON type's conversions, which define the
		// stored format.
		threeDJSON[THREE_D_POSITION]       = (JSON)value.gameObj.transform.position;
		threeDJSON[THREE_D_ROTATION]       = (JSON)value.gameObj.transform.rotation;
		threeDJSON[THREE_D_SCALE]          = (JSON)value.gameObj.transform.localScale;
		threeDJSON[THREE_D_SCALE_SAVED]    = (JSON)value.SavedScale;
		
		mainJSON[THREE_D_DETAILS]      = threeDJSON;

		return mainJSON;
	}
	
	/// <summary>
	/// Converts the specified Saved3DParser to JSON
	/// </summary>
	/// <returns>The to JSON.</returns>
	/// <param name="value">Value.</param>
	public static implicit operator JSON(Saved3DParser value) {
		// Same output as toJSON(value), written separately. A key change must be made in both
		// places, or the JSON will depend on which conversion the caller uses.
		JSON mainJSON = new JSON();

		mainJSON[AR_TYPE]            = value.ArType;
		mainJSON[TARGET_NAME]        = value.TargetName;
		
		JSON threeDJSON = new JSON();
		
		threeDJSON[BUNDLE_URL]             = value.BundleUrl;
		threeDJSON[ASSET_NAME]             = value.AssetName;	
		threeDJSON[DLL_FILE_URL]           = value.DllFileUrl;
		threeDJSON[DLL_FILE_NAME]          = value.DllFileName;
		threeDJSON[CLASS_NAME]	           = value.ClassName;
		threeDJSON[THREE_D_TYPE_INDEX]	   = value.TypeIndex;
		threeDJSON[THREE_D_TEXTURE_URL]	   = value.ImageUrl;	
		threeDJSON[THREE_D_ANIMATION_NAME] = value.AnimationName;
		threeDJSON[THREE_D_WEB_URL]        = value.WebUrl;
		threeDJSON[THREE_D_POSITION]       = (JSON)value.gameObj.transform.position;
		threeDJSON[THREE_D_ROTATION]       = (JSON)value.gameObj.transform.rotation;
		threeDJSON[THREE_D_SCALE]          = (JSON)value.gameObj.transform.localScale;
		threeDJSON[THREE_D_SCALE_SAVED]    = (JSON)value.SavedScale;
		
		mainJSON[THREE_D_DETAILS]      = threeDJSON;
		
		return mainJSON;
	}
	
	/// <summary>
	/// Converts the specified JSON to Saved3DParser
	/// </summary>
	/// <returns>The to my parser.</returns>
	/// <param name="value">Value.</param>
	public static explicit operator Saved3DParser(JSON value) {

		// Reads the nested object first, and the remaining fields from it. ToInt reads the type
		// index. Web URL and animation name are read in the constructor's order, even though the
		// writers emit them the other way round; key lookup does not depend on order.
		JSON threeDJSON = value.ToJSON(THREE_D_DETAILS);
		
		// Argument order must match the constructor: the JSON "localScale" goes to localScale and
		// "savedScale" to the saved scale.
		return new Saved3DParser(value.ToString(AR_TYPE)     ,value.ToString(TARGET_NAME),
		                         threeDJSON.ToString(BUNDLE_URL), threeDJSON.ToString(ASSET_NAME), threeDJSON.ToString(DLL_FILE_URL), threeDJSON.ToString(DLL_FILE_NAME), threeDJSON.ToArray<string>(CLASS_NAME), threeDJSON.ToInt(THREE_D_TYPE_INDEX), 
		                         threeDJSON.ToString(THREE_D_TEXTURE_URL), threeDJSON.ToString(THREE_D_WEB_URL), threeDJSON.ToString(THREE_D_ANIMATION_NAME), 
		                         (Vector3)threeDJSON.ToJSON(THREE_D_POSITION), (Vector3)threeDJSON.ToJSON(THREE_D_SCALE),(Quaternion)threeDJSON.ToJSON(THREE_D_ROTATION), (Vector3)threeDJSON.ToJSON(THREE_D_SCALE_SAVED));
	}
}
