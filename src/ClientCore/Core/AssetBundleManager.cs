using System;
using System.Collections.Generic;
using System.Linq;
using Loxodon.Framework.Bundles;
using Loxodon.Framework.Contexts;
using UnityEngine;

namespace ClientCore
{
    /// <summary>
    /// The game's bundles: preloads those of the manifest up to a priority, hands out loaded
    /// bundles by name and loads single assets. Without bundle resources (the editor start) the
    /// assets are read straight from the project's read-only folder.
    /// </summary>
    public class AssetBundleManager
    {
        private const string IconBundlePrefix = "ui/icons";

        private IResources Resources
        {
            get { return Context.GetApplicationContext().GetService<IResources>(); }
        }

        private BundleManager Manager
        {
            get { return (Resources as BundleResources)?.BundleManager as BundleManager; }
        }

        /// <summary>Loads every bundle whose priority is at most maxPriority, then calls back; over frames when async.</summary>
        public void PreLoadBundles(int maxPriority, Action onCompleted, bool async = false)
        {
            Load(b => b.Priority <= maxPriority && !b.Name.StartsWith(IconBundlePrefix), onCompleted, async);
        }

        /// <summary>Loads the item icon bundles.</summary>
        public void PreLoadIcons()
        {
            Load(b => b.Name.StartsWith(IconBundlePrefix), null, false);
        }

        private void Load(Func<BundleInfo, bool> which, Action onCompleted, bool async)
        {
            BundleManager manager = Manager;
            List<BundleInfo> bundles = manager == null ? new List<BundleInfo>() : manager.BundleManifest.GetAll().Where(which).ToList();
            if (!async)
            {
                foreach (BundleInfo info in bundles)
                    manager.LoadBundleNow(info.Name);
                if (onCompleted != null)
                    onCompleted();
                return;
            }
            int left = bundles.Count;
            if (left == 0 && onCompleted != null)
                onCompleted();
            foreach (BundleInfo info in bundles)
            {
                manager.LoadBundle(info.Name).Callbackable().OnCallback(r =>
                {
                    if (r.Exception != null)
                        Debug.LogError(StringUtils.LinkText("Preload bundle [", info.Name, "] failed: ", r.Exception.Message));
                    if (--left == 0 && onCompleted != null)
                        onCompleted();
                });
            }
        }

        /// <summary>The loaded bundle of this name, or null.</summary>
        public IBundle GetBundle(string bundleName)
        {
            if (Resources == null)
                return ReadOnlyBundle(bundleName);
            IBundle bundle = Resources.GetBundle(bundleName);
            if (bundle == null)
                Debug.LogError(StringUtils.LinkText("Bundle not loaded [", bundleName, "]"));
            return bundle;
        }

        public T LoadAsset<T>(string path) where T : UnityEngine.Object
        {
            if (Resources == null)
                return ReadOnlyBundle(path).LoadAsset<T>(path);
            return Resources.LoadAsset<T>(path);
        }

        /// <summary>The editor's view of a bundle: a plain bundle whose assets are files of the read-only folder.</summary>
        private static IBundle ReadOnlyBundle(string name)
        {
            Uri folder = new Uri(BundleUtil.GetReadOnlyDirectory());
            return new WWWBundleLoader(folder, new BundleInfo(name, string.Empty), null, null, false).Load();
        }
    }
}
