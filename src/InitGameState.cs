/*
 * Game boot state, entered from the state service's constructor. It logs the seconds since the
 * native bootstrap time. It builds encrypted bundle resources and registers them with new bundle
 * and scene managers in the application context. It then starts version control, five stat
 * back-ends, ads, first-open tracking, server config and bug reporting. CreateResources loads the
 * bundle manifest from the read-only directory and gives the bundle loader a Rijndael cryptograph.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Bundles;
using Org.BouncyCastle.Utilities.Date;
using ClientCore;
using System.Text;
using Stores;
using SharpCore;
using Loxodon.Framework.Services;

public class InitGameState : BaseGameState
{
	IResources _resources;
    string _iv = "YOUR_AES_IV_16B_";
	string _key = "YOUR_AES_KEY_16B";
	public InitGameState()
	{
		
	}
	
	protected override void OnEnter()
	{
		base.OnEnter ();

        Debug.logger.logEnabled = Debug.isDebugBuild;

        #region 统计从bundle启动到现在的时长，包括游戏版本的资源更新细节
		NativeTools.instance.Init ();
		long bootstrapTimeMillS = NativeTools.instance.GetBootstarpTime ();
		long bootstrapTimeSec = 0;
		// A non-positive bootstrap time leaves the elapsed seconds at 0, and that 0 is still
		// reported below. Otherwise, for example, now at 1,005,000 ms and bootstrap at 1,000,000
		// ms give 5 seconds.
		if (bootstrapTimeMillS > 0) {
			bootstrapTimeSec = (DateTimeUtilities.CurrentUnixMs () - bootstrapTimeMillS) / 1000;
			Debug.Log("bootstart time:" + bootstrapTimeSec);
		}
		#endregion

        EncryptUtil.InitKey();
        _resources = CreateResources ();
        ApplicationContext context = Context.GetApplicationContext();
        context.GetContainer().Register<IResources>(_resources);
        context.GetContainer().Register<AssetBundleManager>(new AssetBundleManager());
        context.GetContainer().Register<GameSceneManager>(new GameSceneManager());

        //版本控制（一定要先登陆再初始化stat内容）
		VersionManager.instance.Init ();

		InitStat ();
		InitAd ();

		StatManager.instance.FirstEvent (StatEvent.BootstrapTime,new Dictionary<StatEventParam, string>() {{StatEventParam.BootstrapTime,bootstrapTimeSec.ToString()}});
		StatManager.instance.FirstEvent (StatEvent.First_Open);

		//首次打开
		if (!PlayerPrefs.HasKey ("FirstOpenTimeKey")) {
			// Written only on the first launch, as Unix seconds; later launches find the key
			// already set.
			PlayerPrefs.SetInt ("FirstOpenTimeKey", (int)(DateTimeUtilities.CurrentUnixMs () / 1000));
		}

		//配置
		ServerConfig.instance.Init ();


		//BugReportManager
		BugReportManager.instance.Init ();
	}
	
    IResources CreateResources()
    {
		//Loxodon使用
		IBundleManifestLoader bundleManifestLoader = new BundleManifestLoader ();
		BundleManifest manifest = bundleManifestLoader.Load(BundleUtil.GetReadOnlyDirectory() + BundleSetting.ManifestFilename);
		// Enables both the default (empty) variant and the hd variant of bundles.
		manifest.ActiveVariants =new[]{ string.Empty, "hd"};
        IPathInfoParser pathParser = new AutoMappingPathInfoParser(manifest);

		// The key and IV reach the cryptograph as the ASCII bytes of the two string fields, so any
		// non-ASCII character in them would become '?'.
		RijndaelCryptograph cryptograph = new RijndaelCryptograph(128,Encoding.ASCII.GetBytes(_key),Encoding.ASCII.GetBytes(_iv));
        ILoaderBuilder loaderBuilder = new CustomBundleLoaderBuilder (new Uri(BundleUtil.GetReadOnlyDirectory()), false, cryptograph);
        IBundleManager manager = new BundleManager(manifest, loaderBuilder);
		return new BundleResources(pathParser, manager);
    }

	void InitStat()
	{
		//Stat集成
		StatManager.instance.Add (new FBStat());
		StatManager.instance.Add (new FirebaseStat());
		StatManager.instance.Add (new UMengStat());
		StatManager.instance.Add (new TelleVanStat () );
		StatManager.instance.Add (new AdjustStat () );

	}

	void InitAd()
	{
		AdManager.instance.Init ();
	}


	public override void OnApplicationPause(bool pauseStatus)
	{
		base.OnApplicationPause(pauseStatus);

		// While Init is current, passes every pause and every resume on to StatManager.
		StatManager.instance.OnApplicationPause (pauseStatus);

	}
}
