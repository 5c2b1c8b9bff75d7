/*
 * Editor boot state. On entry it registers a resources object, a new AssetBundleManager and a
 * GameSceneManager in the application context. It then preloads bundles and, once that finishes,
 * the icons.
 */
using UnityEngine;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Bundles;
using ClientCore;
using SharpCore;
using Stores;
using Loxodon.Framework.Services;

public class InitEditorState : BaseGameState
{
	IResources _resources;

	public InitEditorState()
	{
		
	}
	
	protected override void OnEnter()
	{
		base.OnEnter ();
		_resources = CreateResources ();
        ApplicationContext context = Context.GetApplicationContext();
        context.GetContainer().Register<IResources>(_resources);
        context.GetContainer().Register<AssetBundleManager>(new AssetBundleManager());
        context.GetContainer().Register<GameSceneManager>(new GameSceneManager());

        // Resolves the manager that was just registered, and the icon preload runs only in the
        // completion callback of the bundle preload.
        AssetBundleManager bundleManager = context.GetService<AssetBundleManager>();
			bundleManager.PreLoadBundles (2, () => {
				bundleManager.PreLoadIcons();
			});
	}
	
    IResources CreateResources()
    {
		return null;
    }
}
