using UnityEngine;
using BestHTTP;
using BestHTTP.JSON;
using System.Collections.Generic;

public class VersionManager
{
    private IDownloader _downloader;

    #if UNITY_EDITOR    

    private const string VERSION_URL      = "version_dev";

    #elif UNITY_ANDROID

    private const string VERSION_URL      = "version1";

    #elif UNITY_IPHONE

    private const string VERSION_URL      = "version_ios";

    #endif
    
    static private VersionManager _instance;

    static public VersionManager instance
    {
        get { return _instance ?? (_instance = new VersionManager()); }
    }

    private int _localVersionCode;

    public int localVersionCode
    {
        get { return _localVersionCode; }
    }

    private string _resourceUrl;

    public string resourceUrl
    {
        get { return _resourceUrl; }
    }

    private string _resourceVersion;

    public string resourceVersion
    {
        get { return _resourceVersion; }
    }   

    private HTTPRequest _request;

    private System.Action<bool, bool> _checkFinish;

    public void Init()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("VersionConfig");
        object obj = Json.Decode(textAsset.text);
        if(obj != null)
        {
            Dictionary<string, object> dict = obj as Dictionary<string, object>;
            _localVersionCode = int.Parse(dict["VersionCode"].ToString());
            _resourceUrl = dict["ResourceUrl"].ToString();
            _resourceVersion = dict["ResourceVersion"].ToString();
        }
    }

    public void CheckVersion(System.Action<bool, bool> checkFinish)
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            checkFinish(false, false);
            return;            
        }
        
        _checkFinish = checkFinish;
        if (_request == null)
        {
            _request = new HTTPRequest(new System.Uri(ServerConfig.instance.GetUrl(VERSION_URL)), HTTPMethods.Get, OnRequestFinish);
        }
        
        _request.Send();

        _requestStartTime = Time.time;
        _requestFinished = false;
        _isRequesting = true;
    }

    private bool _isRequesting;
    private bool _requestFinished;
    private float _requestStartTime;

    public void Update()
    {
        if (!_isRequesting)
            return;

        if (!_requestFinished && Time.time - _requestStartTime > 25.0f)
        {
            _requestFinished = true;
            _isRequesting = false;

            _checkFinish(false, false);
        }
    }

    private void OnRequestFinish(HTTPRequest request, HTTPResponse response)
    {
        if (_requestFinished == true)
            return;

        _isRequesting = false;
        _requestFinished = true;

        if (response == null)
        {
            _checkFinish(false, false);
            return;
        }

        string text = response.DataAsText;
        
        if (string.IsNullOrEmpty(response.DataAsText))
        {
            _checkFinish(false, false);            
        }
        else
        {
            object obj = Json.Decode(text);
            if(obj != null)
            {
                Dictionary<string, object> dict = obj as Dictionary<string, object>;
                if (dict.ContainsKey("VersionCode"))
                {
                    int serverVerionCode = int.Parse(dict["VersionCode"].ToString());
                    if (serverVerionCode > _localVersionCode)
                    {
                        _checkFinish(true, false);                        
                        return;
                    }
                }
                _checkFinish(false, false);
            }
            else
            {
                _checkFinish(false, false);
                return;
            }
        }
    }

    private void OnCheckFinish(bool bNew)
    {
        if(_checkFinish != null)
        {
            _checkFinish(bNew, false);
        }
    }
}
