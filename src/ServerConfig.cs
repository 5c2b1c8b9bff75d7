/*
 * Lazily created singleton that holds two base URLs read from the JSON text resource
 * "ServerConfig". Init must run before GetUrl, which prefixes a relative path with the develop URL
 * in the Windows editor and with the release URL everywhere else.
 */
using UnityEngine;
using System.Collections.Generic;
using BestHTTP.JSON;

public class ServerConfig
{
    static private ServerConfig _instance;

    static public ServerConfig instance
    {
        get { return _instance ?? (_instance = new ServerConfig()); }
    }

	public string releaseUrl { get; private set; }
    public string developUrl { get; private set; }

    public void Init()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("ServerConfig");
        object obj = Json.Decode(textAsset.text);
        if(obj != null)
        {
            Dictionary<string, object> dict = obj as Dictionary<string, object>;
            // Both keys must be present; a missing key throws KeyNotFoundException.
            releaseUrl = dict["ReleaseUrl"].ToString();
            developUrl = dict["DevelopUrl"].ToString();
        }
    }

    public string GetUrl(string url)
    {
        // Before Init the URLs are null, and concatenating null yields the relative path
        // unchanged.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return developUrl + url;
        }
        else
        {
            return releaseUrl + url;
        }
    }
}
