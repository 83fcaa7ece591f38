/*
 * Holds four admin settings that are read from and written to a JSON object under fixed keys: a
 * version string, a client catalogue URL, a default target URL and a help-viewed flag. The
 * explicit conversion builds an instance from a JSON object, and the implicit one writes the four
 * fields back under the same keys. Array converts a whole JSON array, so the key constants below
 * are what keep reading and writing in step.
 */
using System.Collections.Generic;

public class AdminParser
{
    /// <summary>
    /// Each key is used by both conversions, so changing one changes both the key that is read and
    /// the key that is written.
    /// </summary>
    private  const string VERSION = "version";
    private const string CLIENT_CATLOGUE_URL = "getClientCatalogueUrl";
    private const string TARGET_URL_DEFAUT = "defaultTargetUrl";
    private const string IS_HELP_VIEWED = "isHepViewed";

    
	string Version;
    string ClientCatalogueUrl;
    string TargetUrlDefault;
	bool IsHelpViwed;

	public AdminParser(string version,string clientCatalogueUrl,string targetUrlDefault,bool isHepViewed)
    {
        Version=version;
        ClientCatalogueUrl = clientCatalogueUrl;
        TargetUrlDefault = targetUrlDefault;
        IsHelpViwed=isHepViewed;
    }

    public string getVersion()
    {
        return Version;
    }

    public string getClientCatalogueUrl()
    {
        return ClientCatalogueUrl;
    }

    public string getTargetUrlDefault()
    {
        return TargetUrlDefault;
    }

    public bool getIsHelpViwed ()
    {
        return IsHelpViwed;
    }

    /// <summary>
    /// Converts each element through the explicit operator below, keeping the input order; an empty
    /// input gives an empty array.
    /// </summary>
    public static AdminParser[] Array(JSON[] array)
    {
        List<AdminParser> _array = new List<AdminParser>();
        for (int i=0; i < array.Length; i++)
            _array.Add((AdminParser)array[i]);
        return _array.ToArray();
    }

    public static implicit operator JSON(AdminParser value)
    {
        JSON _value = new JSON();
        _value[VERSION] = value.Version;
        _value[CLIENT_CATLOGUE_URL] = value.ClientCatalogueUrl;
        _value[TARGET_URL_DEFAUT] = value.TargetUrlDefault;
        _value[IS_HELP_VIEWED]= value.IsHelpViwed;
        return _value;
    }

    public static explicit operator AdminParser(JSON value)
    {
        return new AdminParser(value.ToString(VERSION),value.ToString(CLIENT_CATLOGUE_URL),value.ToString(TARGET_URL_DEFAUT),value.ToBoolean(IS_HELP_VIEWED));
    }
}
