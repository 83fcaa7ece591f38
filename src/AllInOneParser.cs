/*
 * Turns one JSON record describing an AR target into typed objects: a type string, a target name,
 * and five arrays of content entries for videos, background images, web links, audio and slide
 * shows. The explicit JSON cast on AllInOneParser reads each array key and hands it to the
 * matching nested class's Array method. That method casts every element through the nested class's
 * own explicit JSON operator. Every nested entry class except Slides creates a new GameObject in
 * its constructor and keeps position, scale and rotation only on that object's transform, which
 * the getters read back; those GameObjects stay in the scene until DestroyObject is called on each
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllInOneParser : MonoBehaviour
{
	/// <summary>
	/// JSON keys read by the explicit cast below; changing a value here changes which field of the
	/// incoming record is read.
	/// </summary>
	private const string AR_TYPE 			= "arType";
	private const string TARGET_NAME 		= "targetName";
	private const string TARGET_DETAILS 	= "targetDetails";
	private const string VIDEO_AR 			= "videosAR";
	private const string BACKGROUND 		= "backgroundImage";
	private const string WEB_LINK 			= "webLink";
	private const string AUDIO_AR 			= "audioAR";
	private const string SLIDE_SHOW_AR 		= "slideShowAR";

	/// <summary>
	/// Both strings are set once by the constructor and exposed only through getters.
	/// </summary>
	private string 							ArType;
	private string 							TargetName;

	/// <summary>
	/// The arrays are kept as the references passed in. The getters return those same instances, so
	/// a caller that changes an element changes what this object holds.
	/// </summary>
	private VideoArClass[] 					videoArClass;
	private BackgroundImageClass[] 			bgImageClass;
	private WebLinkClass[] 					webLinkClass;
	private AudioARClass[] 					audioARClass;
	private SlideShowARClass[]				slideShowARClass;

	/// <summary>
	/// Only stores its arguments; unlike the nested entry classes, it creates no GameObject of its
	/// own.
	/// </summary>
	public AllInOneParser (string 				arType,
							string 				targetName,
							VideoArClass[] 		mVideoArClass,
							BackgroundImageClass[] 		mBgImageClass,
							WebLinkClass[] 		mWebLinkClass,
							AudioARClass[] 		mAudioARClass,
							SlideShowARClass[] 	mSlideShowARClass) 
	{
		this.ArType					= arType;
		this.TargetName				= targetName;

		this.videoArClass			= mVideoArClass;
		this.bgImageClass			= mBgImageClass;
		this.webLinkClass			= mWebLinkClass;
		this.audioARClass			= mAudioARClass;
		this.slideShowARClass		= mSlideShowARClass;
	}


	public string getArType() 							{return this.ArType;}
	public string getTargetName() 						{return this.TargetName;}

	public VideoArClass[] getVideoArClass() 			{return this.videoArClass;}
	public BackgroundImageClass[] getBgImageClass() 	{return this.bgImageClass;}
	public WebLinkClass[] getWebLinkClass() 				{return this.webLinkClass;}
	public AudioARClass[] getAudioARClass() 			{return this.audioARClass;}
	public SlideShowARClass[] getSlideShowARClass()		{return this.slideShowARClass;}

	/// <summary>
	/// Builds the whole tree in one pass: the two strings first, then each content array in the
	/// order shown. Each nested Array call creates one GameObject per element, so a record with two
	/// videos and three web links leaves five new GameObjects in the scene.
	/// </summary>
	public static explicit operator  AllInOneParser(JSON value) 
	{
		return new AllInOneParser(
								value.ToString(AR_TYPE),
								value.ToString(TARGET_NAME),
								VideoArClass.Array(value.ToArray<JSON>(VIDEO_AR)), 
								BackgroundImageClass.Array(value.ToArray<JSON>(BACKGROUND)),
								WebLinkClass.Array(value.ToArray<JSON>(WEB_LINK)),
								AudioARClass.Array(value.ToArray<JSON>(AUDIO_AR)),
								SlideShowARClass.Array(value.ToArray<JSON>(SLIDE_SHOW_AR)));
	}





	/// <summary>
	/// One background image entry. Its flags, URL and version are plain fields, while its pose
	/// lives on the transform of a GameObject created for each instance.
	/// </summary>
	public class BackgroundImageClass
	{
		private const string NAME 			= "name";
		private const string IS_ACTIVE 		= "isActive";
		private const string IMAGE_URL 		= "imageUrl";
		private const string VERSION 		= "version";
		private const string POSITION		= "position";
		private const string SCALING		= "localScale";
		private const string ROTAION 		= "rotation";
		private const string SAVE_TO_DEVICE	= "saveToDevice";

		/// <summary>
		/// Plain values copied from the constructor; the pose is deliberately not a field and is
		/// read from gameOBJ instead.
		/// </summary>
		private bool IsActive;
		private string ImageUrl;
		private GameObject gameOBJ;
		private int Version;
		private string Name;
		private bool SaveToDevice;


		public BackgroundImageClass(bool saveToDevice, string name, int version, bool isActive, string imageUrl,Vector3 pos, Vector3 scal, Quaternion rot) 
		{
			this.IsActive		= isActive;
			this.ImageUrl		= imageUrl;
			this.Version		= version;
			this.Name			= name;
			this.SaveToDevice	= saveToDevice;

			// A new parentless GameObject is created for each entry to hold the pose. Every
			// instance gets the same name, so several entries produce several identically named
			// objects.
			gameOBJ			= new GameObject("BackgroundImageClass");
			// Sets world position; the other entry classes set localPosition, which gives the same
			// value for an object with no parent.
			gameOBJ.transform.position			= pos;
			gameOBJ.transform.localScale		= scal;
			gameOBJ.transform.rotation			= rot;
		}

		public bool getSaveToDevice()				{return this.SaveToDevice;}
		public string getName()						{return this.Name;}
		public int getVersion()						{return this.Version;}
		public bool getIsActive() 					{return this.IsActive;}
		public string getImageUrl() 				{return this.ImageUrl;}

		/// <summary>
		/// Reads the pose back from the transform. Unity's overloaded null check also treats a
		/// destroyed object as null, so once DestroyObject has taken effect this returns the origin
		/// instead of throwing.
		/// </summary>
		public Vector3 getPosition() {
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.position;
			return new Vector3(0,0,0);
		}

		/// <summary>
		/// Falls back to unit scale (1,1,1) once the GameObject is gone.
		/// </summary>
		public Vector3 getScale() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.localScale;
			return new Vector3(1,1,1);
		}
		
		public Quaternion getRotation() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.rotation;
			return new Quaternion(0,0,0,0);
		}

		/// <summary>
		/// Unity carries out Destroy at the end of the current frame, so getters called later in
		/// the same frame still read the old transform.
		/// </summary>
		public void DestroyObject()
		{
			if(this.gameOBJ != null)
				UnityEngine.Object.Destroy(gameOBJ);
		}

		/// <summary>
		/// Converts each element, in input order, through the explicit cast below. An empty array
		/// gives an empty result; a null array throws at array.Length.
		/// </summary>
		public static BackgroundImageClass[] Array(JSON[] array) 
		{
			List<BackgroundImageClass> ret = new List<BackgroundImageClass>();
			for (int i = 0; i < array.Length; i++) {
				ret.Add((BackgroundImageClass)array[i]);
			}
			return ret.ToArray();
		}
		
		/// <summary>
		/// Arguments follow the constructor's parameter order, which starts with saveToDevice. Each
		/// of the three pose values is read as a nested JSON object and turned into a Vector3 or
		/// Quaternion by an explicit conversion from JSON.
		/// </summary>
		public static explicit operator BackgroundImageClass(JSON value) {
			return new BackgroundImageClass(	value.ToBoolean(SAVE_TO_DEVICE),
												value.ToString(NAME), 
			                                   	value.ToInt(VERSION), 
			                                   	value.ToBoolean(IS_ACTIVE), 
			                                   	value.ToString(IMAGE_URL), 
			                                   	(Vector3)value.ToJSON(POSITION), 
			                                   	(Vector3)value.ToJSON(SCALING), 
			                                   	(Quaternion) value.ToJSON(ROTAION));
		}
	}

	/// <summary>
	/// One video entry with the same GameObject-held pose as the other entries, but its save flag
	/// is read from the key saveImgToDevice rather than saveToDevice.
	/// </summary>
	public class VideoArClass
	{
		private const string VIDEO_NAME					= "videoName";
		private const string VIDEO_AR_URL 				= "videoUrl";
		private const string VERSION 					= "version";
		private const string VIDEO_AR_IMAGE 			= "videoImage";
		private const string VIDEO_AR_POSITION 			= "position";
		private const string VIDEO_AR_SCALING			= "localScale";
		private const string VIDEO_AR_ROTAION			= "rotation";
		private const string SAVE_IMAGE_TO_DEVICE		= "saveImgToDevice";

		/// <summary>
		/// Set once by the constructor; only the getters expose them.
		/// </summary>
		private string VideoARUrl;
		private string VideoARImage;
		private GameObject gameOBJ;
		private int Version;
		private bool SaveImageToDevice;
		private string VideoName;

		public VideoArClass(string 							videoName,
		                   	bool 							saveImageToDevice,
		                  	int 							version,
							string 							videoARUrl, 
		                  	string 							videoARImage,
		                    Vector3 						pos, 
		                    Vector3 						scal, 
		                    Quaternion 						rot) 
		{
			// The GameObject must exist before the transform writes below, which dereference it.
			this.gameOBJ				= new GameObject("VideoArClass");
			this.VideoARUrl				= videoARUrl;
			this.VideoARImage			= videoARImage;
			this.Version				= version;
			this.SaveImageToDevice		= saveImageToDevice;
			this.VideoName				= videoName;
			// localPosition equals world position here because the new object has no parent;
			// getPosition reads the world value.
			this.gameOBJ.transform.localPosition			= pos;
			this.gameOBJ.transform.localScale				= scal;
			this.gameOBJ.transform.rotation					= rot;
		}

		public string getVideoName()                { return this.VideoName; }
		public bool getSaveImgToDevice()			{return this.SaveImageToDevice;}
		public string getVideoARUrl() 				{return this.VideoARUrl;}
		public string getVideoImage() 				{return this.VideoARImage;}
		public int getVersion()						{return this.Version;}

		public Vector3 getPosition() {
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.position;
			return new Vector3(0,0,0);
		}
		
		public Vector3 getScale() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.localScale;
			return new Vector3(1,1,1);
		}
		
		public Quaternion getRotation() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.rotation;
			return new Quaternion(0,0,0,0);
		}

		public void DestroyObject()
		{
			if(this.gameOBJ != null)
				UnityEngine.Object.Destroy(gameOBJ);
		}

		/// <summary>
		/// Same element-by-element conversion as the other Array methods, with the same behaviour
		/// on empty or null input.
		/// </summary>
		public static VideoArClass[] Array(JSON[] array) 
		{
			List<VideoArClass> ret = new List<VideoArClass>();
			for (int i = 0; i < array.Length; i++) {
				ret.Add((VideoArClass)array[i]);
			}
			return ret.ToArray();
		}
		
		/// <summary>
		/// Argument order is name, flag, version, then URL before image, matching the constructor's
		/// videoARUrl, videoARImage parameters; swapping the two string keys would compile and
		/// silently mismatch the fields.
		/// </summary>
		public static explicit operator VideoArClass(JSON value) {
			return new VideoArClass(value.ToString(VIDEO_NAME),
			                        value.ToBoolean(SAVE_IMAGE_TO_DEVICE),
			                        value.ToInt(VERSION),
									value.ToString(VIDEO_AR_URL),
			                   		value.ToString(VIDEO_AR_IMAGE),
			                   		(Vector3)value.ToJSON(VIDEO_AR_POSITION), 
			                   		(Vector3)value.ToJSON(VIDEO_AR_SCALING), 
			                   		(Quaternion)value.ToJSON(VIDEO_AR_ROTAION));

		}
	}

	/// <summary>
	/// One web link entry: a target URL and an image URL, plus the same GameObject-held pose and
	/// DestroyObject ownership as the other entries.
	/// </summary>
	public class WebLinkClass
	{
		private const string NAME 					= "name";
		private const string VERSION 				= "version";
		private const string WEB_URL 		 		= "webUrl";
		private const string IMAGE 					= "imageUrl";
		private const string POSITION 				= "position";
		private const string SCALING 				= "localScale";
		private const string ROTAION 				= "rotation";
		private const string SAVE_TO_DEVICE			= "saveToDevice";

		private string WebUrl;
		private string ImageUrl;
		private GameObject gameOBJ;
		private string Name;
		private int Version;
		private bool SaveToDevice;

		public WebLinkClass(bool saveToDevice,
		                    string name,
		                    int version,
							string webUrl, 
		                    string imageUrl, 
		                    Vector3 pos, 
		                    Vector3 scal, 
		                    Quaternion rot) 
		{

			// Created first because the transform writes below depend on it.
			this.gameOBJ						= new GameObject("WebLinkClass");
			this.WebUrl							= webUrl;
			this.ImageUrl						= imageUrl;
			this.Version						= version;
			this.Name							= name;
			this.SaveToDevice					= saveToDevice;
			this.gameOBJ.transform.localPosition = pos;
			this.gameOBJ.transform.localScale	= scal;
			this.gameOBJ.transform.rotation		= rot;

		}

		public bool getSaveToDevice()				{return this.SaveToDevice;}
		public string getName()						{return this.Name;}
		public int getVersion()						{return this.Version;}
		public string getWebUrl() 					{return this.WebUrl;}
		public string getImageUrl() 				{return this.ImageUrl;}
		public Vector3 getPosition() {
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.position;
			return new Vector3(0,0,0);
		}
		
		public Vector3 getScale() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.localScale;
			return new Vector3(1,1,1);
		}
		
		public Quaternion getRotation() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.rotation;
			return new Quaternion(0,0,0,0);
		}

		public void DestroyObject()
		{
			if(this.gameOBJ != null)
				UnityEngine.Object.Destroy(gameOBJ);
		}

		/// <summary>
		/// Converts elements in input order; an empty array yields an empty result.
		/// </summary>
		public static WebLinkClass[] Array(JSON[] array) 
		{
			List<WebLinkClass> ret = new List<WebLinkClass>();
			for (int i = 0; i < array.Length; i++) {
				ret.Add((WebLinkClass)array[i]);
			}
			return ret.ToArray();
		}
		
		/// <summary>
		/// webUrl and imageUrl are adjacent string parameters, so the keys here must keep the
		/// constructor's order to reach the right fields.
		/// </summary>
		public static explicit operator WebLinkClass(JSON value) {
			return new WebLinkClass(value.ToBoolean(SAVE_TO_DEVICE),
			                   		value.ToString(NAME),
			                   		value.ToInt(VERSION),
			                   		value.ToString(WEB_URL),
			                   		value.ToString(IMAGE),
			                   		(Vector3)value.ToJSON(POSITION), 
			                   		(Vector3)value.ToJSON(SCALING), 
			                   		(Quaternion)value.ToJSON(ROTAION));
		}
	}

	/// <summary>
	/// One audio entry. Its save flag is read from the shared saveToDevice key and exposed through
	/// getSaveImgTDevice.
	/// </summary>
	public class AudioARClass
	{
		private const string IMAGE 						= "imageUrl";
		private const string VERSION 					= "version";
		private const string SAVE_IMG_TO_DEVICE 		= "saveToDevice";
		private const string AUDIO_NAME					= "audioName";
		private const string AUDIO_URL			 		= "audioUrl";
		private const string POSITION 					= "position";
		private const string SCALING					= "localScale";
		private const string ROTAION					= "rotation";

		private string AudioName;
		private string AudioUrl;
		private GameObject gameOBJ;
		private string ImageUrl;
		private int Version;
		private bool SaveToDevice;

		public AudioARClass(bool 							saveToDevice,
		                   	int 							version,
		                    string							audioName,
							string 							imageUrl,
		                    string							audioUrl,
		                    Vector3 						pos, 
		                    Vector3 						scal, 
		                    Quaternion 						rot) 
		{

			// One GameObject is created per audio entry; it owns the pose until DestroyObject is
			// called.
			this.gameOBJ								=  new GameObject("AudioARClass");
			this.AudioName								= audioName;
			this.AudioUrl								= audioUrl;
			this.ImageUrl								= imageUrl;
			this.Version								= version;
			this.SaveToDevice							= saveToDevice;

			this.gameOBJ.transform.localPosition		= pos;
			this.gameOBJ.transform.localScale			= scal;
			this.gameOBJ.transform.rotation				= rot;
		}

		public bool getSaveImgTDevice()				{return this.SaveToDevice;}
		public string getAudioName()				{return this.AudioName;}
		public string getAudioUrl() 				{return this.AudioUrl;}
		public string getImageUrl() 				{return this.ImageUrl;}
		public int getVersion() 					{return this.Version;}
		public Vector3 getPosition() {
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.position;
			return new Vector3(0,0,0);
		}
		
		public Vector3 getScale() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.localScale;
			return new Vector3(1,1,1);
		}
		
		public Quaternion getRotation() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.rotation;
			return new Quaternion(0,0,0,0);
		}

		public void DestroyObject()
		{
			if(this.gameOBJ != null)
				UnityEngine.Object.Destroy(gameOBJ);
		}

		/// <summary>
		/// Converts elements in input order through the explicit cast below.
		/// </summary>
		public static AudioARClass[] Array(JSON[] array) 
		{
			List<AudioARClass> ret = new List<AudioARClass>();
			for (int i = 0; i < array.Length; i++) {
				ret.Add((AudioARClass)array[i]);
			}
			return ret.ToArray();
		}
		
		/// <summary>
		/// The three strings are passed as audioName, imageUrl, audioUrl, matching the constructor;
		/// the keys must stay in that order to land in the right fields.
		/// </summary>
		public static explicit operator AudioARClass(JSON value) {
			return new AudioARClass(value.ToBoolean(SAVE_IMG_TO_DEVICE),
									value.ToInt(VERSION),
									value.ToString(AUDIO_NAME),
									value.ToString(IMAGE),
									value.ToString(AUDIO_URL),
									(Vector3)value.ToJSON(POSITION), 
									(Vector3)value.ToJSON(SCALING), 
									(Quaternion) value.ToJSON(ROTAION));
		}
	}

	/// <summary>
	/// A slide show entry: an interval, a 3D flag, a save flag and a nested array of Slides, plus
	/// the usual GameObject-held pose.
	/// </summary>
	public class SlideShowARClass
	{
		private const string IS3D		 		= "is3D";
		private const string SAVE_TO_DEVICE		= "saveToDevice";
		private const string INTERVAL	 		= "interval";
		private const string POSITION 			= "position";
		private const string SCALING 			= "localScale";
		private const string ROTAION 			= "rotation";
		private const string SLIDES 			= "slides";

		private bool Is3D;
		private GameObject gameOBJ;
		private bool saveToDevice;
		/// <summary>
		/// Stored as given and returned unchanged by GetSlides.
		/// </summary>
		private Slides[] slidesClass;
		private int SlideInterval;
		public SlideShowARClass(int 		slideInterval,
		                        bool 		slideIs3D,
		                        bool		saveDevice,
		                        Vector3 	pos, 
		                        Vector3 	scal, 
		                        Quaternion 	rot,
		                        Slides[] 	sld) {
			// As with the other entries, this GameObject holds the pose and persists until
			// DestroyObject.
			gameOBJ						= new GameObject("SlideShowARClass");
			Is3D						= slideIs3D;
			saveToDevice				= saveDevice;
			slidesClass					= sld;
			SlideInterval				= slideInterval;
			gameOBJ.transform.localPosition	= pos;
			gameOBJ.transform.localScale	= scal;
			gameOBJ.transform.rotation		= rot;
		}
		public int getInterval()				{return this.SlideInterval;}
		public bool getIs3D() 					{return this.Is3D;}
		public bool getSaveToDevice()			{return this.saveToDevice;}

		public Vector3 getPosition() {
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.position;
			return new Vector3(0,0,0);
		}
		
		public Vector3 getScale() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.localScale;
			return new Vector3(1,1,1);
		}
		
		public Quaternion getRotation() 
		{
			if (this.gameOBJ != null )
				return this.gameOBJ.transform.rotation;
			return new Quaternion(0,0,0,0);
		}

		public void DestroyObject()
		{
			if(this.gameOBJ != null)
				UnityEngine.Object.Destroy(gameOBJ);
		}

		public Slides[] GetSlides() {return this.slidesClass;}

		/// <summary>
		/// Converts elements in input order; each element also converts its own slides array.
		/// </summary>
		public static SlideShowARClass[] Array(JSON[] array) 
		{
			List<SlideShowARClass> ret = new List<SlideShowARClass>();
			for (int i = 0; i < array.Length; i++) {
				ret.Add((SlideShowARClass)array[i]);
			}
			return ret.ToArray();
		}
		
		/// <summary>
		/// Goes one level deeper: the slides key is converted through Slides.Array, which, unlike
		/// the outer entries, creates no GameObjects.
		/// </summary>
		public static explicit operator SlideShowARClass(JSON value) {
			return new SlideShowARClass(value.ToInt(INTERVAL),
			                      value.ToBoolean(IS3D), 
			                      value.ToBoolean(SAVE_TO_DEVICE), 
			                      (Vector3)value.ToJSON(POSITION), 
			                      (Vector3)value.ToJSON(SCALING), 
			                      (Quaternion)value.ToJSON(ROTAION),  
			                      Slides.Array(value.ToArray<JSON>(SLIDES)));
		}

		/// <summary>
		/// Plain data for one slide: an id, an image URL and a version, with no scene object to
		/// destroy.
		/// </summary>
		public class Slides
		{
			private const string IMAGE						= "imageUrl";
			private const string ID							= "id";
			private const string VERSION					= "version";
			private string id;
			private string ImageUrl;
			private int Version;
			public Slides(string 	slideId,
							string 	ImgUrl,
							int version) {
				this.id			= slideId;
				this.ImageUrl	= ImgUrl;
				this.Version	= version;
			}

			public string getID()			{return this.id;}
			public string getImageUrl() 	{return this.ImageUrl;}
			public int getVersion()			{return this.Version;}

			/// <summary>
			/// Converts each slide in input order; an empty array yields an empty result.
			/// </summary>
			public static Slides[] Array(JSON[] array) 
			{
				List<Slides> ret = new List<Slides>();
				for (int i = 0; i < array.Length; i++) {
					ret.Add((Slides)array[i]);
				}
				return ret.ToArray();
			}

			public static explicit operator Slides(JSON value) {
				// Arguments id, imageUrl, version match the constructor's order.
				return new Slides(value.ToString(ID), value.ToString(IMAGE),value.ToInt(VERSION));
			}



		}
	}



}
