/*
 * Holds four per-client settings and converts them to and from JSON using the same four keys, so a
 * value written by toJSON or the implicit cast can be read back by the explicit cast. toJSON on an
 * array wraps the converted elements under a single splashScreenDetails key. Array goes the other
 * way for a bare JSON array, element by element.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppConstantsParser
{
	private const string IS_DEFAUT 						= "isDefault";
	private const string CURRENT_CLIENT_NAME 			= "currentClientName";
	private const string ACCESS_KEY						= "accessKey";
	private const string SECRETE_KEY 					= "secreteKey";
	private const string JSON_HEADER_SPLASH_SCREEN		= "splashScreenDetails";

	
	/// <summary>
	/// Set once in the constructor; only getters and the conversions read them.
	/// </summary>
	private bool IsDefault;
	private string CurrentClientName;
	private string AccessKey;
	private string SecreteKey;

	public AppConstantsParser(bool 	isDefault,
	                    		string 	currentClientName,
	                    		string 	accessKey, 
	                    		string 	secreteKey)
	{
		this.IsDefault					= isDefault;
		this.CurrentClientName			= currentClientName;
		this.AccessKey					= accessKey;
		this.SecreteKey					= secreteKey;
	}
	
	public bool getIsDefault() 									{return this.IsDefault;}
	public string getCurrentClientName() 						{return this.CurrentClientName;}
	public string getSecreteKey() 								{return this.SecreteKey;}
	public string getAccessKey() 								{return this.AccessKey;}



	/// <summary>
	/// The output is an object with one key whose value is an array the same length as the input,
	/// each element built by the single-value toJSON; an empty input gives an empty array.
	/// </summary>
	public static JSON toJSON(AppConstantsParser[] mParserArray)
	{
		JSON json								= new JSON();
		JSON[] splashArray						= new JSON[mParserArray.Length];
		
		for (int i=0;i<mParserArray.Length; i++) {
			splashArray[i]						= toJSON(mParserArray[i]);
		}
		json[JSON_HEADER_SPLASH_SCREEN]			= splashArray;
		return json;
		
	}
	public static JSON toJSON(AppConstantsParser value) 
	{
		JSON json				= new JSON();
		json[IS_DEFAUT]			= value.IsDefault;
		json[CURRENT_CLIENT_NAME]			= value.CurrentClientName;
		json[ACCESS_KEY]		= value.AccessKey;
		json[SECRETE_KEY]		= value.SecreteKey;
		return json;
	}
	/// <summary>
	/// Converts each element, in order, through the explicit cast below; a null array throws at
	/// array.Length.
	/// </summary>
	public static AppConstantsParser[] Array(JSON[] array) 
	{
		List<AppConstantsParser> ret = new List<AppConstantsParser>();
		for (int i = 0; i < array.Length; i++) {
			ret.Add((AppConstantsParser)array[i]);
		}
		return ret.ToArray();
	}

	/// <summary>
	/// Writes the same four keys as toJSON(value), so both produce equal objects.
	/// </summary>
	public static implicit operator JSON(AppConstantsParser value) {
		JSON json				= new JSON();
		json[IS_DEFAUT]			= value.IsDefault;
		json[CURRENT_CLIENT_NAME]	= value.CurrentClientName;
		json[ACCESS_KEY]		= value.AccessKey;
		json[SECRETE_KEY]		= value.SecreteKey;
		return json;
	}
	
	public static explicit operator AppConstantsParser(JSON value) {
		return new AppConstantsParser(   value.ToBoolean(IS_DEFAUT), 
		                          				value.ToString(CURRENT_CLIENT_NAME),
		                          				value.ToString(ACCESS_KEY), 
		                           				value.ToString(SECRETE_KEY)
		                           			);
	}

}
