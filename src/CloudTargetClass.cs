/*
 * Holds one shared, lazily created record of a cloud target's settings: its name and AR type,
 * media and bundle URLs, placement transform, DLL details, display options and social-media links.
 * getInstance creates the object on first use and hands the same one to every caller, so a value
 * stored through any setter is what every later getter returns. Each accessor reads or overwrites
 * a single field with no checks, conversion or side effects, so the stored values are only as
 * complete as the setters that have been called.
 */
using UnityEngine;

public class CloudTargetClass {

    /// <summary>
    /// Stays null until the first getInstance call and is never cleared afterwards.
    /// </summary>
    private static CloudTargetClass cloudTargetClass = null;
	
	/// <summary>
	/// These string fields start as string.Empty, so their getters return an empty string rather
	/// than null until a setter runs.
	/// </summary>
	private string TargetName = string.Empty;
	private string ARType = string.Empty;
	private string VideoUrl = string.Empty;
    private string VideoExtension = string.Empty;
	/// <summary>
	/// Auto-play is on by default and turns off only after setIsAutoPlay(false).
	/// </summary>
	private bool isAutoPlay = true;
	private string TextureUrl = string.Empty;
    private string AudioUrl = string.Empty;
    private string BundleURL = string.Empty;
    private string BundleName = string.Empty;
    private string AssetName = string.Empty;
    /// <summary>
    /// Position and local scale both start as zero vectors until their setters are called.
    /// </summary>
    private Vector3 pos = new Vector3 (0,0,0);
    private Vector3 scaleLocal = new Vector3 (0,0,0);
    /// <summary>
    /// All four components start at zero until setRotation stores a value.
    /// </summary>
    private Quaternion rot = new Quaternion (0, 0, 0, 0);

    private string DllFileUrl = string.Empty;
    private string DllFileName = string.Empty;
    /// <summary>
    /// No initializer, so this index reads 0 until setThreeDTypeIndex runs.
    /// </summary>
    private int ThreeDIndex;
    /// <summary>
    /// Null until setDllclassName is called.
    /// </summary>
    private string[] DllclassName;

    /// <summary>
    /// Kept apart from scaleLocal; neither setter changes the other field.
    /// </summary>
    private Vector3 savedScale = new Vector3(0, 0, 0);
    //For Toggle Switch
    private bool EnablePelviviaScript = false;
    private int TypeIndex;
    /// <summary>
    /// These strings have no initializer, so unlike the fields above they return null until set.
    /// </summary>
    private string ImageUrl;
    private string WebUrl;
    private string AnimationName;
    //For Social Media Icons
    private bool ShowFacebook = false;
    private string FacebookLink;
    private bool ShowTwitter = false;
    private string TwitterLink;
    private bool ShowGooglePlus = false;
    private string GooglePlusLink;
    private bool ShowYoutube = false;
    private string YoutubeLink;
    private bool ShowLinkedIn = false;
    private string LinkedInLLink;
    private bool ShowCustom = false;
    private string CustomLink;
    private string CustomIconLink;

    /// <summary>
    /// The first call creates the instance and every later call returns that same object, so all
    /// callers share one set of values.
    /// </summary>
    public static CloudTargetClass getInstance()
	{
		
		if (cloudTargetClass == null) 
		{
			cloudTargetClass = new CloudTargetClass();
		}
		
		return cloudTargetClass;
	}

	public string getTargetName(){
		return TargetName;
	}

	public void setTargetName(string TargetName){
		this.TargetName = TargetName;
	}

	public string getARType(){
		return ARType;
	}

	public void setARType(string ARType){
		this.ARType = ARType;
	}

	public string getVideoUrl(){
		return VideoUrl;
	}

	public void setVideoUrl(string VideoUrl){
		this.VideoUrl = VideoUrl;
	}

    public void setVideoExtension(string url) {
        this.VideoExtension = url;
    }

    public string getVideoExtension() {
        return this.VideoExtension;
    }

	public string getTextureUrl(){
		return TextureUrl;
	}
	
	public void setTextureUrl(string TextureUrl){
		this.TextureUrl = TextureUrl;
	}

	public bool getIsAutoPlay(){
		return isAutoPlay;
	}

	public void setIsAutoPlay(bool isAutoPlay){
		this.isAutoPlay = isAutoPlay;
	}


	public bool getEnablePelviviaScript(){

		return this.EnablePelviviaScript;
	}
	
	public void setEnablePelviviaScript(bool EnablePelviviaScript){
		this.EnablePelviviaScript = EnablePelviviaScript;
	}

	public string getAudioUrl(){
		return AudioUrl;
	}
	
	public void setAudioUrl(string AudioUrl){
		this.AudioUrl = AudioUrl;
	}
	
	public int getThreeDTypeIndex(){
		return ThreeDIndex;
	}
	public void setThreeDTypeIndex(int index){
		ThreeDIndex = index;
	}

    public string getBundleURL() {
        return this.BundleURL;
    }

    public void setBundleURL(string BundleURL) {
        this.BundleURL = BundleURL;
    }

    public string getBundleName() {
        return this.BundleName;
    }

    public void setBundleName(string BundleName) {
        this.BundleName = BundleName;
    }

    public string getAssetName() {
        return this.AssetName;
    }

    public void setAssetName(string AssetName) {
        this.AssetName = AssetName;
    }

    /// <summary>
    /// Vector3 is a struct, so this returns a copy; changing it has no effect on the stored
    /// position unless it is passed back to setPosition.
    /// </summary>
    public Vector3 getPosition() {
        return pos;
    }

    public void setPosition(Vector3 pos) {
        this.pos = pos;
    }

    public Vector3 getScaleLocal() {
        return scaleLocal;
    }

    public void setScaleLocal(Vector3 scaleLcl) {
        this.scaleLocal = scaleLcl;
    }

    public Vector3 getSavedScale()
    {
        return savedScale;
    }

    public void setSavedScale(Vector3 scaleSaved)
    {
        this.savedScale = scaleSaved;
    }

    public Quaternion getRotation() {
        return rot;
    }

    public void setRotation(Quaternion rot) {
        this.rot = rot;
    }

    public void setDllFileUrl(string DllFileUrl)
    {
        this.DllFileUrl = DllFileUrl;
    }

    public string getDllFileUrl()
    {
        return this.DllFileUrl;
    }

    public void setDllFileName(string DllFileName)
    {
        this.DllFileName = DllFileName;
    }

    public string getDllFileName()
    {
        return this.DllFileName;
    }

    /// <summary>
    /// Returns the stored array itself, so changing its elements changes the shared value that
    /// every other caller sees.
    /// </summary>
    public string[] getDllclassName()
    {
        return this.DllclassName;
    }

    /// <summary>
    /// Stores the caller's array reference without copying it, and a null argument is accepted and
    /// replaces any earlier array.
    /// </summary>
    public void setDllclassName(string[] DllclassName)
    {  
         this.DllclassName = DllclassName;
    }


    public int getTypeIndex() {
        return this.TypeIndex;
    }

    /// <summary>
    /// Separate from ThreeDIndex, and any int is stored without a range check.
    /// </summary>
    public void setTypeIndex(int index) {
        this.TypeIndex = index;
    }

    public string getImageUrl() {
        return this.ImageUrl;
    }

    public void setImageUrl(string strUrl)
    {
       
        this.ImageUrl = strUrl;
    }
    public string getWebUrl()
    {
        return this.WebUrl;
    }

    public void setWebUrl(string strUrl)
    {
        this.WebUrl = strUrl;
    }

    public string getAnimationName()
    {
        return this.AnimationName;
    }

    public void setAnimationName(string strName)
    {
        this.AnimationName = strName;
    }


    /// <summary>
    /// The flag is returned as stored; nothing here checks that FacebookLink has been set.
    /// </summary>
    public bool GetShowFacebook()
    {
        return ShowFacebook;
    }
    public void SetShowFacebook(bool flag)
    {
        this.ShowFacebook = flag;
    }

    public bool GetShowTwitter()
    {
        return ShowTwitter;
    }
    public void SetShowTwitter(bool flag)
    {
        this.ShowTwitter = flag;
    }

    public bool GetShowGooglePlus()
    {
        return ShowGooglePlus;
    }
    public void SetShowGooglePlus(bool flag)
    {
        this.ShowGooglePlus = flag;
    }

    public bool GetShowLinkedIn()
    {
        return ShowLinkedIn;
    }
    public void SetShowLinkedIn(bool flag)
    {
        this.ShowLinkedIn = flag;
    }

    public bool GetShowYoutube()
    {
        return ShowYoutube;
    }
    public void SetShowYoutube(bool flag)
    {
        this.ShowYoutube = flag;
    }

    public bool GetShowCustom()
    {
        return ShowCustom;
    }
    public void SetShowCustom(bool flag)
    {
        this.ShowCustom = flag;
    }

    public string GetFacebookLink()
    {
        return FacebookLink;
    }

    public void SetFacebookLink(string str)
    {
        this.FacebookLink = str;
    }

    public string GetTwitterLink()
    {
        return TwitterLink;
    }

    public void SetTwitterLink(string str)
    {
        this.TwitterLink = str;
    }

    public string GetGooglePlusLink()
    {
        return GooglePlusLink;
    }

    public void SetGooglePlusLink(string str)
    {
        this.GooglePlusLink = str;
    }

    public string GetYoutubeLink()
    {
        return YoutubeLink;
    }

    public void SetYoutubeLink(string str)
    {
        this.YoutubeLink = str;
    }

    public string GetLinkedInLLink()
    {
        return LinkedInLLink;
    }

    public void SetLinkedInLLink(string str)
    {
        this.LinkedInLLink = str;
    }

    public string GetCustomLink()
    {
        return CustomLink;
    }

    public void SetCustomLink(string str)
    {
        this.CustomLink = str;
    }

    public string GetCustomIconLink()
    {
        return CustomIconLink;
    }

    public void SetCustomIconLink(string str)
    {
        // Stored separately from CustomLink; setting one leaves the other unchanged.
        this.CustomIconLink = str;
    }
}
