/*
 * Runs the startup screen. One second after OnShow, it preloads asset bundles, then loads the hall
 * scene with a progress bar and animated loading text. It then either logs in through Facebook or
 * reveals the login buttons. Each step, OnShow, DelayOnDwonloadCompleted, OnDownloadCompleted,
 * EnterGame and OnLoadingCompleted, is started from the previous step's callback. ClickPlay and
 * ClickFB register the chosen ILoginService in the application container before logging in. Update
 * forwards each frame to the scene manager that OnCreated obtains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using ClientCore;
using UnityEngine.UI;
using Facebook.Unity;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.ObjectPools;
using Loxodon.Framework.Utilities;
using Loxodon.Framework.Bundles;
using Loxodon.Framework.Asynchronous;

public class UIBeginGame : BaseWindow
{
	private string[] loadStr = new string[] { "Loading", "Loading.", "Loading..", "Loading..." };
	public Button fbButton;
	public Button localButton;
	public Animator animator;
	public Image imageProgress;
	public const float CHECK_TIMER_MAX = 3f;
	public Text loadText;
	public System.Action onBeforeBegin;
	private bool _loadedCg = false;

	public Image fbGoldImage;

	IDownloader downloader;
	bool downloading;

    protected override void OnCreated()
    {
        base.OnCreated();
		_gameSceneMgr = context.GetService<GameSceneManager>();
	}

    protected override void OnDestroy() {
        base.OnDestroy();
		animator = null;
        fbButton.image.sprite = null;
        localButton.image.sprite = null;
	}

	/// <summary>
	/// Empty in debug builds. Otherwise it is resourceUrl + "Android/" + resourceVersion + "/",
	/// e.g. version 12 ends in "Android/12/".
	/// </summary>
	string downloadUrl {
		get {
			if (Debug.isDebugBuild) {
				return string.Empty;
			}
				return VersionManager.instance.resourceUrl + "Android/" + VersionManager.instance.resourceVersion + "/" ;
		}
	}

	private void EnterGame()
	{
		_checkTimer = CHECK_TIMER_MAX;
		StatManager.instance.FirstEvent (StatEvent.FirstStart_Loading);
		StatManager.instance.Event (StatEvent.Start_Loading);
        Debug.Log("每次进入游戏进行预加载视频和插屏广告");
        AdManager.instance.LoadAd(7);
        AdManager.instance.LoadInterstitial(14); 
		// The progress and completion callbacks come from the scene manager, which this window's
		// Update calls every frame.
		_gameSceneMgr.LoadScene((int)ClientCore.Scene.SceneType.HALL, OnLoadingProgress, OnLoadingCompleted,true);
		// The dot animation starts with the scene load and keeps overwriting loadText from then
		// on.
		StartCoroutine(LoadTextAni());
		_loadedCg = false;
	}
	GameSceneManager _gameSceneMgr;
	float _checkTimer = 0;
	private void OnLoadingProgress(float p)
	{
		imageProgress.fillAmount = p;
	}

	FacebookLogin _facebookLogin;
	private bool _isLoading = false;
	private bool _isLoaded = false;
	private int _progress = 0;

	private void OnLoadingCompleted()
	{
		PrefabPoolManager.Singleton.Init();
		PrefabPoolManager.Singleton.PreLoadEffect("E_LinePower_Fly",3,EffectType.Common);
		SoundManager.instance.PlayMusic("bgm_main", true);
		StatManager.instance.FirstEvent (StatEvent.FirstEnd_Loading);
		StatManager.instance.Event (StatEvent.End_Loading);

			// Hides the progress bar's parent once loading ends. An existing Facebook session logs
			// in directly; otherwise animator state 1 shows the buttons.
			imageProgress.transform.parent.gameObject.SetActive (false);
        if (Facebook.Unity.FB.IsLoggedIn) {
            ClickFB();
        } else {
            animator.SetInteger("state", 1);
        }
	}

    protected override void OnShow(object[] param) {
        base.OnShow(param);
		StartCoroutine (DelayOnDwonloadCompleted ());
    }

    /// <summary>
    /// If the manifest fails or the bundle list is empty, the chain still continues to
    /// OnDownloadCompleted. A failed bundle download stops without calling it. The finally block
    /// clears downloading on every exit, including yield break.
    /// </summary>
    private IEnumerator Download()
    {
        downloading = true;
        try
        {            
			IProgressResult<Progress, BundleManifest> manifestResult = downloader.DownloadManifest(BundleSetting.ManifestFilename);
            yield return manifestResult.WaitForDone();
            if (manifestResult.Exception != null)
            {
                Debug.LogFormat("Downloads BundleManifest failure.Error:{0}", manifestResult.Exception);
				OnDownloadCompleted ();
                yield break;
            }

            BundleManifest manifest = manifestResult.Result;
            IProgressResult<float, List<BundleInfo>> bundlesResult = downloader.GetDownloadList(manifest);
            yield return bundlesResult.WaitForDone();
            List<BundleInfo> bundles = bundlesResult.Result;
            if (bundles == null || bundles.Count <= 0)
            {
                Debug.LogFormat("Please clear cache and remove StreamingAssets,try again.");
				OnDownloadCompleted ();
                yield break;
            }

            IProgressResult<Progress, bool> downloadResult = downloader.DownloadBundles(bundles);
            downloadResult.Callbackable().OnProgressCallback(p =>
            {
                float kb = p.GetCompletedSize(UNIT.KB);
                float totalKb = p.GetTotalSize(UNIT.KB);
                string str = string.Format("Downloading {0:F2}KB/{1:F2}KB {2:F3}KB/S", kb, totalKb, p.GetSpeed(UNIT.KB));
                loadText.text = str;
                // Completed size over total size, e.g. 512 of 2048 KB fills 0.25.
                imageProgress.fillAmount = kb / totalKb;
                Debug.Log(str);
            });
            yield return downloadResult.WaitForDone();
            if (downloadResult.Exception != null)
            {
                Debug.LogFormat("Downloads AssetBundle failure.Error:{0}", downloadResult.Exception);
                yield break;
            }
			OnDownloadCompleted ();
			Debug.Log ("OK");
        }
        finally
        {
            downloading = false;
        }
    }

	/// <summary>
	/// Loops forever, showing one of four strings every 0.2 s through i % 4. It ends only when the
	/// coroutine is stopped or the object goes away.
	/// </summary>
	private IEnumerator  LoadTextAni()
	{
		int i = 0;
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			loadText.text = loadStr[i % 4];
			i++;
		}

	}

	void Update()
	{
		_gameSceneMgr.Update();	
	}
    /// <summary>
    /// Replaces any registered ILoginService with a new local or Facebook login, depending on
    /// whether a Facebook session exists, then logs in with it.
    /// </summary>
    public void ClickPlay()
    {
        var app = Context.GetApplicationContext();
        app.GetContainer().Unregister<ILoginService>();

        if (!FB.IsLoggedIn)
        {
            LocalLogin local = new LocalLogin();
            app.GetContainer().Register<ILoginService>(local);
            local.Login();
        }
        else
        {
            FacebookLogin fb = new FacebookLogin();
            app.GetContainer().Register<ILoginService>(fb);
            fb.Login();
        }

		if (FilmInvolvedAICtrl.instance != null) {
			FilmInvolvedAICtrl.instance.ExecuteStartEvent ();
		}

    }

    /// <summary>
    /// Creates and registers the Facebook login once per window. Later calls reuse the same
    /// instance.
    /// </summary>
    public void ClickFB()
    {
        var app = Context.GetApplicationContext();
		if (_facebookLogin == null) {
			_facebookLogin = new FacebookLogin();
			app.GetContainer().Register<ILoginService>(_facebookLogin);
		}
		_facebookLogin.Login ();
    }
	
	public void ShowButton()
	{
		animator.SetInteger("state", 1);
	}

	private IEnumerator DelayOnDwonloadCompleted()
	{
		yield return new WaitForSeconds (1.0f);
		OnDownloadCompleted ();
	}

	private void OnDownloadCompleted()
	{
		loadText.text = "Loading Resource";
		Debug.Log ("preload bundle");
		AssetBundleManager bundleManager = context.GetService<AssetBundleManager> ();
		// The completion callback continues the chain. The "Enter Game" text stays only until
		// LoadTextAni, started inside EnterGame, first writes after 0.2 s.
		bundleManager.PreLoadBundles (2, () => {
			Debug.Log ("preload bundle completed");
			bundleManager.PreLoadIcons ();
			loadText.text = "Enter Game";
            UIManager.instance.ShowCommonWindow("BlackScreen");
            EnterGame();

        },true);
	}
}
