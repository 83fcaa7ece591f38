/*
 * Holds the settings of one AR target and converts them to and from the project's JSON type. These
 * settings are the content type, media URLs, 3D asset details and social link flags. The 3D fields
 * are kept in a nested "3dDetails" object rather than at the top level. Each instance creates its
 * own GameObject named "Target", and that object's transform is the live store for position,
 * rotation and scale: the constructor writes to it, and both the transform getters and the JSON
 * conversion read back from it. Array turns a JSON array into parsers by running the explicit
 * conversion on each element.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetARParser
{

	/// <summary>
	/// Both conversion operators use these same key constants, so changing one changes the key that
	/// is written and the key that is read; JSON stored under the previous key would then no longer
	/// be read.
	/// </summary>
	private const string AR_TYPE = "arType";
	private const string VIDEO_URL = "videoUrl";
	private const string VIDEO_EXTENSION = "videoType";
	private const string TARGET_NAME = "targetName";
	private const string IS_AUTO_PLAY = "isAutoPlay";
	private const string TEXTURE_URL = "textureUrl";
	private const string DOWNLOAD_TO_DEVICE = "enablePelviviaScript";
	private const string AUDIO_URL = "audioUrl";
	/// <summary>
	/// This key names the nested object; the keys from BUNDLE_URL through THREE_D_SCALE_SAVED are
	/// written and read inside that object, not at the top level.
	/// </summary>
	private const string THREE_D_DETAILS = "3dDetails";
	private const string BUNDLE_URL = "bundleUrl";
	private const string ASSET_NAME = "assetName";
	private const string DLL_FILE_URL = "dllFileUrl";
	private const string DLL_FILE_NAME = "dllFileName";
	private const string CLASS_NAME = "classNames";
	private const string THREE_D_TYPE_INDEX = "typeIndex";
	private const string THREE_D_TEXTURE_URL = "imageUrl";
	private const string THREE_D_ANIMATION_NAME = "animationName";
	private const string THREE_D_WEB_URL = "webUrl";
	private const string THREE_D_SCALE = "localScale";
	private const string THREE_D_POSITION = "position";
	private const string THREE_D_ROTATION = "rotation";
    private const string THREE_D_SCALE_SAVED = "savedScale";

    //social media variables
    private const string SHOW_FACEBOOK = "showFacebook";
	private const string SHOW_TWITTER = "showTwitter";
    private const string SHOW_YOUTUBE = "showYoutube";
    private const string SHOW_GOOGLEPLUS = "showGooglePlus";
    private const string SHOW_LINKEDIN = "showLinkedIn";
    private const string SHOW_CUSTOM = "showCustom";
    /// <summary>
    /// Each URL key is paired with one of the show flags above, and each flag is written next to
    /// its URL at the top level.
    /// </summary>
    private const string FACEBOOK_URL = "facebookUrl";
	private const string TWITTER_URL = "twitterUrl";
	private const string YOUTUBE_URL = "youtubeUrl";
	private const string GOOGLEPLUS_URL = "googlePlusUrl";
	private const string LINKEDIN_URL = "linkedInUrl";
	private const string CUSTOM_URL = "customUrl";
	private const string CUSTOM_ICON_URL = "customIconUrl";

    private string ArType, VideoUrl, VideoExtension, TargetName, TextureUrl, AudioUrl;
	private bool IsAutoPlay, DownloadToDevice;
	private string BundleUrl, AssetName, DllFileUrl, DllFileName;
	private string[] ClassName;
	private bool ShowFacebook, ShowTwitter, ShowGooglePlus, ShowLinkedIn, ShowYoutube, ShowCustom;
	private string FacebookUrl, TwitterUrl, GooglePlusUrl, LinkedInUrl, YoutubeUrl, CustomUrl, CustomIconUrl;
	private int TypeIndex;
	private string ImageUrl, WebUrl, AnimationName;
	/// <summary>
	/// These hold the constructor's values, but no getter or conversion reads them; those read
	/// gameOBJ's transform instead.
	/// </summary>
	private Vector3 Position, LocalScale;
	/// <summary>
	/// The saved scale is never applied to the GameObject; it is kept apart from the transform
	/// scale and serialized under its own key.
	/// </summary>
	private Vector3 SavedScale;
	private Quaternion Rotation;

	/// <summary>
	/// The transform of this object is the state that getPosition, getScale, getRotation and the
	/// JSON output report.
	/// </summary>
	private GameObject gameOBJ;

	public TargetARParser (string arType, string videoUrl, string targetName, bool isAutoPlay,
		string textureUrl, bool downloadToDevice, string audioUrl, string bundleUrl, string assetName, string dllFileUrl, string dllFileName, string[] className,
		bool showFacebook, string facebookUrl, bool showTwitter, string twitterUrl, bool showYoutube, string youtubeUrl, bool showGooglePlus, string googlePlusUrl,
		bool showLinkedIn, string linkedInUrl, bool showCustom, string customUrl, string customIconUrl, string videoExtension, int typeIndex, string imageUrl,
		string webUrl, string animationName, Vector3 position, Vector3 localScale, Quaternion rotation, Vector3 savedScale)
	{

		// The GameObject is created before the transform writes below so they have a target; it
		// goes into the active scene, so every parser, including each one Array builds, adds an
		// object to the scene.
		gameOBJ = new GameObject ("Target");
		this.ArType = arType;
		this.VideoUrl = videoUrl;
		this.TargetName = targetName;
		this.IsAutoPlay = isAutoPlay;
		this.TextureUrl = textureUrl;
		this.DownloadToDevice = downloadToDevice;
		this.AudioUrl = audioUrl;
		this.BundleUrl = bundleUrl;
		this.AssetName = assetName;
		this.DllFileUrl = dllFileUrl;
		this.DllFileName = dllFileName;
		this.ClassName = className;
		this.ShowFacebook = showFacebook;
		this.ShowTwitter = showTwitter;
        this.ShowGooglePlus = showGooglePlus;
        this.ShowLinkedIn = showLinkedIn;
        this.ShowYoutube = showYoutube;
        this.ShowCustom = showCustom;
        this.FacebookUrl = facebookUrl;
		this.TwitterUrl = twitterUrl;
        this.GooglePlusUrl = googlePlusUrl;
        this.LinkedInUrl = linkedInUrl;
        this.YoutubeUrl = youtubeUrl;
        this.CustomUrl = customUrl;
        this.CustomIconUrl = customIconUrl;
        this.VideoExtension = videoExtension;
		this.TypeIndex = typeIndex;
		this.ImageUrl = imageUrl;
		this.WebUrl = webUrl;
		this.AnimationName = animationName;
		this.Position = position;
		this.LocalScale = localScale;
		this.Rotation = rotation;
		// Writing the values onto the transform is what makes them visible later, since the
		// getters and the JSON conversion read the transform, not the fields.
		gameOBJ.transform.position = position;
		gameOBJ.transform.localScale = localScale;
		gameOBJ.transform.rotation = rotation;

		this.SavedScale = savedScale;


}

	public string getArType ()
	{
		return ArType;
	}

	public string getVideoUrl ()
	{
		return VideoUrl;
	}

	public string getTargetName ()
	{
		return TargetName;
	}

	public bool getIsAutoPlay ()
	{
		return IsAutoPlay;
	}

	public string getTextureUrl ()
	{
		return TextureUrl;
	}

	public bool getDownloadToDevice ()
	{
		return DownloadToDevice;
	}

	public string getAudioUrl ()
	{
		return AudioUrl;
	}

	//Getter functions
	public string getBundleUrl ()
	{
		return BundleUrl;
	}

	public string getAssetName ()
	{
		return AssetName;
	}

	public string getDllFileUrl ()
	{
		return DllFileUrl;
	}

	public string getDllFileName ()
	{
		return DllFileName;
	}

	public string[] getClassName ()
	{
		return ClassName;
	}

	public bool getShowFacebook ()
	{
		return ShowFacebook;
	}

    public bool getShowTwitter()
    {
        return ShowTwitter;
    }

    public bool getShowGooglePlus()
    {
        return ShowGooglePlus;
    }

    public bool getShowYoutube()
    {
        return ShowYoutube;
    }

    public bool getShowLinkedIn()
    {
        return ShowLinkedIn;
    }

    public bool getShowCustom()
    {
        return ShowCustom;
    }

    public string getFacebookUrl()
    {
        return FacebookUrl;
    }

    public string getTwitterUrl()
    {
        return TwitterUrl;
    }

    public string getGooglePlusUrl()
    {
        return GooglePlusUrl;
    }

    public string getYoutubeUrl()
    {
        return YoutubeUrl;
    }

    public string getLinkedInUrl()
    {
        return LinkedInUrl;
    }

    public string getCustomUrl()
    {
        return CustomUrl;
    }

    public string getCustomIconUrl()
    {
        return CustomIconUrl;
    }

    public string getVideoExtension()
    {
        return VideoExtension;
    }

    public int getTypeIndex()
    {
        return TypeIndex;
    }

    public string getImageUrl()
    {
        return ImageUrl;
    }

    public string getWebUrl()
    {
        return WebUrl;
    }
    public string getAnimationName()
    {
        return AnimationName;
    }
    /// <summary>
    /// This reads the transform, so any move made to the GameObject after construction is reflected
    /// here. A destroyed GameObject compares equal to null under Unity's equality, so it falls back
    /// to the origin.
    /// </summary>
    public Vector3 getPosition()
    {
		if (gameOBJ != null) {
			return gameOBJ.transform.position;
		}
        return new Vector3(0.0f, 0.0f, 0.0f);
    }
    /// <summary>
    /// The fallback is unit scale (1, 1, 1), not zero, so a missing object does not report a
    /// collapsed size.
    /// </summary>
    public Vector3 getScale()
    {
		if (gameOBJ != null) {
			return gameOBJ.transform.localScale;
		}
        return new Vector3(1.0f, 1.0f, 1.0f);
    }
    /// <summary>
    /// The fallback is Quaternion.identity, meaning no rotation.
    /// </summary>
    public Quaternion getRotation()
    {
		if (gameOBJ != null) {
			return gameOBJ.transform.rotation;
		}
        return Quaternion.identity;
    }
	/// <summary>
	/// Returns the saved scale; falls back to (0.1, 0.1, 0.1) when there is no live GameObject.
	/// </summary>
	public Vector3 getSavedScale()
	{
		// Unlike the transform getters, the null check here only chooses the fallback, and the
		// value returned comes from the constructor. For example, with SavedScale (2, 2, 2) and a
		// destroyed GameObject, the result is (0.1, 0.1, 0.1).
		if (gameOBJ != null) {
			return SavedScale;
		}
		return new Vector3(0.1f, 0.1f, 0.1f);
	}
    /// <summary>
    /// Each element goes through the explicit JSON conversion, so N elements create N new
    /// GameObjects; an empty input gives an empty result.
    /// </summary>
    public static TargetARParser[] Array(JSON[] array)
    {
        List<TargetARParser> list = new List<TargetARParser>();

        for (int i = 0; i < array.Length; i++)
        {
            list.Add((TargetARParser)array[i]);
        }

        return list.ToArray();
    }

    /// <summary>
    /// Top-level keys are written first, then the nested 3D object is built and attached. Position,
    /// rotation and scale are taken from the live transform, so the JSON records where the target
    /// is at the moment of conversion, while the saved scale comes from the stored field.
    /// </summary>
    public static implicit operator JSON(TargetARParser value)
    {
        JSON json = new JSON();
        json[AR_TYPE] = value.ArType;
        json[VIDEO_URL] = value.VideoUrl;
        json[TARGET_NAME] = value.TargetName;
        json[IS_AUTO_PLAY] = value.IsAutoPlay;
        json[TEXTURE_URL] = value.TextureUrl;
        json[DOWNLOAD_TO_DEVICE] = value.DownloadToDevice;
        json[AUDIO_URL] = value.AudioUrl;
        // The 3D settings are collected in their own JSON object, which is stored under the
        // "3dDetails" key below.
        JSON threeD_details = new JSON();
        threeD_details[BUNDLE_URL] = value.BundleUrl;
        threeD_details[ASSET_NAME] = value.AssetName;
        threeD_details[DLL_FILE_URL] = value.DllFileUrl;
        threeD_details[DLL_FILE_NAME] = value.DllFileName;
        threeD_details[CLASS_NAME] = value.ClassName;
        threeD_details[THREE_D_TYPE_INDEX] = value.TypeIndex;
        threeD_details[THREE_D_TEXTURE_URL] = value.ImageUrl;
        threeD_details[THREE_D_ANIMATION_NAME] = value.AnimationName;
        threeD_details[THREE_D_WEB_URL] = value.WebUrl;
        // The Vector3 and Quaternion values rely on the JSON type's cast operators; the explicit
        // conversion at the end reads them back with the opposite casts.
        threeD_details[THREE_D_POSITION] = (JSON)value.gameOBJ.transform.position;
        threeD_details[THREE_D_ROTATION] = (JSON)value.gameOBJ.transform.rotation;
        threeD_details[THREE_D_SCALE] = (JSON)value.gameOBJ.transform.localScale;
		threeD_details[THREE_D_SCALE_SAVED] = (JSON)value.SavedScale;
		json[THREE_D_DETAILS] = threeD_details;

		// Each social show flag and its URL are written side by side as top-level keys, matching
		// the order the explicit conversion reads them in.
		json[SHOW_FACEBOOK] = value.ShowFacebook;
		json[FACEBOOK_URL] = value.FacebookUrl;
		json[SHOW_TWITTER] = value.ShowTwitter;
		json[TWITTER_URL] = value.TwitterUrl;
        json[SHOW_GOOGLEPLUS] = value.ShowGooglePlus;
        json[GOOGLEPLUS_URL] = value.GooglePlusUrl;
        json[SHOW_YOUTUBE] = value.ShowYoutube;
        json[YOUTUBE_URL] = value.YoutubeUrl;
        json[SHOW_LINKEDIN] = value.ShowLinkedIn;
        json[LINKEDIN_URL] = value.LinkedInUrl;
        json[SHOW_CUSTOM] = value.ShowCustom;
        json[CUSTOM_URL] = value.CustomUrl;
        json[CUSTOM_ICON_URL] = value.CustomIconUrl;
        // The video extension sits at the top level under "videoType", not inside the 3D object.
        json[VIDEO_EXTENSION] = value.VideoExtension;

        return json;
    }

    /// <summary>
    /// The nested 3D object is read first, and its fields and the top-level fields are then passed
    /// to the constructor by position. Many arguments share a type, so swapping two string
    /// arguments would still compile but would put values into the wrong fields. Converting a
    /// parser to JSON and back gives a new parser with a new GameObject that has the same transform
    /// values.
    /// </summary>
    public static explicit operator TargetARParser(JSON value)
    {
        JSON threeD_details = value.ToJSON(THREE_D_DETAILS);

        // The type index, image URL, web URL, animation name and all transform values come from
        // the nested object, while the video extension and social entries come from the top level.
        // The web URL comes before the animation name to match the constructor's parameter order.
        return new TargetARParser(value.ToString(AR_TYPE), value.ToString(VIDEO_URL), value.ToString(TARGET_NAME), value.ToBoolean(IS_AUTO_PLAY),
            value.ToString(TEXTURE_URL), value.ToBoolean(DOWNLOAD_TO_DEVICE), value.ToString(AUDIO_URL),
            threeD_details.ToString(BUNDLE_URL), threeD_details.ToString(ASSET_NAME), threeD_details.ToString(DLL_FILE_URL), threeD_details.ToString(DLL_FILE_NAME), threeD_details.ToArray<System.String>(CLASS_NAME),
			value.ToBoolean(SHOW_FACEBOOK), value.ToString(FACEBOOK_URL), value.ToBoolean(SHOW_TWITTER), value.ToString(TWITTER_URL), value.ToBoolean(SHOW_YOUTUBE), value.ToString(YOUTUBE_URL), 
            value.ToBoolean(SHOW_GOOGLEPLUS), value.ToString(GOOGLEPLUS_URL), value.ToBoolean(SHOW_LINKEDIN), value.ToString(LINKEDIN_URL),
			value.ToBoolean(SHOW_CUSTOM), value.ToString(CUSTOM_URL), value.ToString(CUSTOM_ICON_URL), value.ToString(VIDEO_EXTENSION), threeD_details.ToInt(THREE_D_TYPE_INDEX), threeD_details.ToString(THREE_D_TEXTURE_URL), threeD_details.ToString(THREE_D_WEB_URL), threeD_details.ToString(THREE_D_ANIMATION_NAME),
			(Vector3)threeD_details.ToJSON(THREE_D_POSITION), (Vector3)threeD_details.ToJSON(THREE_D_SCALE), (Quaternion)threeD_details.ToJSON(THREE_D_ROTATION), (Vector3)threeD_details.ToJSON(THREE_D_SCALE_SAVED));
    }
}
