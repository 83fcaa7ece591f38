/*
 * Carries one client catalogue record of eleven fields and converts it to and from JSON. The
 * implicit and explicit casts use the same key constants, so a record survives a round trip. Array
 * converts a JSON array element by element through the explicit cast and keeps the input order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientCatalogueJSONParser
{
	private const string CLIENT_ID 					= "clientID";
	private const string CLIENT_NAME 				= "clientName";
	private const string LOGO_URL 					= "logoUrl";
	private const string ACCESS_KEY 				= "accessKey";
	private const string SECRETE_KEY				= "secreteKey";
	private const string TARGET_FILE_URL 			= "targetFileLocation";
	private const string ENABLE_MY_THEME	 		= "enableMyTheme";
	private const string ANDROID_PORTRAIT 			= "androidPortrait";
	private const string IPAD_PORTRAIT 				= "ipadPortrait";
	private const string IPHONE_PORTRAIT 			= "iphonePortrait";
	private const string IS_ACTIVE 					= "isActive";


	/// <summary>
	/// Set once in the constructor and never changed afterwards; only the getters expose them.
	/// </summary>
	private string ClientID;
	private string ClientName;
	private string LogoUrl;
	private string AccessKey;
	private string SecreteKey;
	private string TargetFileUrl;
	private bool EnableMyTheme;
	private string AndroidPortrait;
	private string IpadPortrait;
	private string IphonePortrait;
	private bool IsActive;

	/// <summary>
	/// Parameters are positional and nine of them are strings, so the explicit cast below must pass
	/// keys in exactly this order. Swapping two string arguments compiles and silently puts values
	/// in the wrong fields.
	/// </summary>
	public ClientCatalogueJSONParser(string 				clientID,
	                       			string 					clientName,
	                  				string 					logoUrl,
									string 					accessKey, 
	                  				string 					secreteKey,
	                   				string 					targetFileUrl,
	                   				bool 					enableMyTheme,
	                   				string 					androidPortrait,
	                   				string 					ipadPortrait,
	                   				string 					iphonePortrait,
	                   				bool 					isActive) 
	{
		this.ClientID			= clientID;
		this.ClientName			= clientName;
		this.LogoUrl			= logoUrl;
		this.AccessKey			= accessKey;
		this.SecreteKey			= secreteKey;
		this.TargetFileUrl		= targetFileUrl;
		this.EnableMyTheme		= enableMyTheme;
		this.AndroidPortrait	= androidPortrait;
		this.IpadPortrait		= ipadPortrait;
		this.IphonePortrait		= iphonePortrait;
		this.IsActive				= isActive;

		
		
	}
	
	public string getClientName() 									{return this.ClientName;}
	public string getClientID() 									{return this.ClientID;}
	public string getLogoUrl() 										{return this.LogoUrl;}
	public string getAccessKey() 									{return this.AccessKey;}
	public string getSecreteKey() 									{return this.SecreteKey;}
	public string getTargetFileUrl() 								{return this.TargetFileUrl;}
	public bool getEnableMyTheme() 									{return this.EnableMyTheme;}
	public string getAndroidPortraitl() 							{return this.AndroidPortrait;}
	public string getIpadPortrait() 								{return this.IpadPortrait;}
	public string getIphonePortrait() 								{return this.IphonePortrait;}
	public bool getIsActive()                                       {return this.IsActive;}

	/// <summary>
	/// An empty input returns an empty array; a null input throws at array.Length.
	/// </summary>
	public static ClientCatalogueJSONParser[] Array(JSON[] array) 
	{
		List<ClientCatalogueJSONParser> ret = new List<ClientCatalogueJSONParser>();
		for (int i = 0; i < array.Length; i++) {
			ret.Add((ClientCatalogueJSONParser)array[i]);
		}
		return ret.ToArray();
	}


	/// <summary>
	/// Writes all eleven fields under the keys declared above, with the two flags stored as
	/// booleans so the explicit cast can read them back with ToBoolean.
	/// </summary>
	public static implicit operator JSON (ClientCatalogueJSONParser value)
	{
		JSON json						= new JSON();
		json[CLIENT_ID]		 			= value.ClientID;
		json[CLIENT_NAME] 				= value.ClientName;
		json[LOGO_URL]					= value.LogoUrl;
		json[ACCESS_KEY]				= value.AccessKey;
		json[SECRETE_KEY] 				= value.SecreteKey;
		json[TARGET_FILE_URL] 			= value.TargetFileUrl;
		json[ENABLE_MY_THEME] 			= value.EnableMyTheme;
		json[ANDROID_PORTRAIT] 			= value.AndroidPortrait;
		json[IPAD_PORTRAIT] 			= value.IpadPortrait;
		json[IPHONE_PORTRAIT] 			= value.IphonePortrait;
		json[IS_ACTIVE] 				= value.IsActive;

		return json;
		
	}

	/// <summary>
	/// Reads keys in constructor order: nine strings, with the two booleans at positions seven and
	/// eleven.
	/// </summary>
	public static explicit operator ClientCatalogueJSONParser(JSON value) {
		return new ClientCatalogueJSONParser(	value.ToString(CLIENT_ID),
		                                 		value.ToString(CLIENT_NAME), 
		                                 		value.ToString(LOGO_URL), 
		                                 		value.ToString(ACCESS_KEY), 
		                                 		value.ToString(SECRETE_KEY),
		                                 		value.ToString(TARGET_FILE_URL), 
		                                 		value.ToBoolean(ENABLE_MY_THEME), 
		                                 		value.ToString(ANDROID_PORTRAIT), 
		                                 		value.ToString(IPAD_PORTRAIT), 
		                                 		value.ToString(IPHONE_PORTRAIT), 
												value.ToBoolean(IS_ACTIVE)
		                                 		);
	}

}
