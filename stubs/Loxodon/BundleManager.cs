// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): loaded bundles and the manager
// that loads them (with their dependencies) through the loader builder, one bundle a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Loxodon.Framework.Asynchronous;
using Loxodon.Framework.Utilities;
using UnityEngine;

namespace Loxodon.Framework.Bundles
{
    /// <summary>
    /// Bundles load through loaders that GetLoader builds recursively from the manifest, caching
    /// each loader by name and rejecting dependency cycles. LoadOrder puts the loaders not yet
    /// loaded dependencies-first, then a FrameLoop callback loads one loader per tick into the
    /// case-insensitive bundle map, and a repeat request for a pending bundle gets the same result.
    /// Unlike the Loxodon Framework, whose bundles are Unity AssetBundles, a bundle here is a
    /// folder whose files Placeholders.Load reads.
    /// </summary>
    public interface IBundle
    {
        /// <summary>The asset at path (relative to the bundle's folder), or null.</summary>
        T LoadAsset<T>(string path) where T : UnityEngine.Object;
    }

    /// <summary>A bundle whose assets are the files of a folder (see Placeholders.Load).</summary>
    internal sealed class FolderBundle : IBundle
    {
        readonly string _directory;

        internal FolderBundle(string name, string directory)
        {
            Name = name;
            _directory = directory;
        }

        public string Name { get; private set; }

        public T LoadAsset<T>(string path) where T : UnityEngine.Object { return LoadAsset(path, typeof(T)) as T; }

        public UnityEngine.Object LoadAsset(string path, Type type)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (type == null) throw new ArgumentNullException("type");
            return Placeholders.Load(_directory, path.Replace('\\', '/').TrimStart('/'), type);
        }

        public override string ToString() { return "Bundle " + Name + " (" + _directory + ")"; }
    }

    public interface IBundleManager
    {
        /// <summary>The bundle if it is loaded, else null.</summary>
        IBundle GetBundle(string bundleName);

        /// <summary>Loads the bundle and its dependencies over the next frames.</summary>
        IProgressResult<float, IBundle> LoadBundle(string bundleName);
    }

    public class BundleManager : IBundleManager
    {
        readonly ILoaderBuilder _builder;
        readonly Dictionary<string, BundleLoader> _loaders = new Dictionary<string, BundleLoader>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, IBundle> _bundles = new Dictionary<string, IBundle>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, ProgressResult<float, IBundle>> _pending = new Dictionary<string, ProgressResult<float, IBundle>>(StringComparer.OrdinalIgnoreCase);

        public BundleManager(BundleManifest manifest, ILoaderBuilder builder)
        {
            if (manifest == null) throw new ArgumentNullException("manifest");
            if (builder == null) throw new ArgumentNullException("builder");
            BundleManifest = manifest;
            _builder = builder;
        }

        public BundleManifest BundleManifest { get; private set; }

        public IBundle GetBundle(string bundleName)
        {
            IBundle bundle;
            return bundleName != null && _bundles.TryGetValue(bundleName, out bundle) ? bundle : null;
        }

        /// <summary>
        /// Loads the bundle and its dependencies, one bundle each frame (Host.Tick), reporting the
        /// share loaded as progress. A loaded bundle completes at once; a bundle missing from the
        /// manifest, or one that the builder cannot make a loader for, completes with the exception.
        /// </summary>
        public IProgressResult<float, IBundle> LoadBundle(string bundleName)
        {
            var result = new ProgressResult<float, IBundle>();
            IBundle loaded = GetBundle(bundleName);
            if (loaded != null)
            {
                result.UpdateProgress(1f);
                result.SetResult(loaded);
                return result;
            }
            ProgressResult<float, IBundle> pending;
            if (bundleName != null && _pending.TryGetValue(bundleName, out pending)) return pending;

            BundleLoader main;
            List<BundleLoader> order;
            try
            {
                main = GetLoader(bundleName);
                order = LoadOrder(main);
            }
            catch (Exception e)
            {
                result.SetException(e);
                return result;
            }

            _pending[bundleName] = result;
            int next = 0;
            FrameLoop.Add(() =>
            {
                try
                {
                    if (next < order.Count) Add(order[next++]);
                    if (next < order.Count)
                    {
                        result.UpdateProgress((float)next / order.Count);
                        return false;
                    }
                    _pending.Remove(bundleName);
                    result.UpdateProgress(1f);
                    result.SetResult(Add(main));
                }
                catch (Exception e)
                {
                    _pending.Remove(bundleName);
                    result.SetException(e);
                }
                return true;
            });
            return result;
        }

        /// <summary>Loads the bundle and its dependencies now (throws what loading throws).</summary>
        public IBundle LoadBundleNow(string bundleName)
        {
            IBundle loaded = GetBundle(bundleName);
            if (loaded != null) return loaded;
            BundleLoader main = GetLoader(bundleName);
            foreach (BundleLoader loader in LoadOrder(main)) Add(loader);
            return Add(main);
        }

        IBundle Add(BundleLoader loader)
        {
            IBundle bundle = loader.Load();
            _bundles[loader.BundleInfo.Name] = bundle;
            return bundle;
        }

        BundleLoader GetLoader(string bundleName)
        {
            return GetLoader(bundleName, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        BundleLoader GetLoader(string bundleName, HashSet<string> chain)
        {
            if (bundleName == null) throw new ArgumentNullException("bundleName");
            BundleLoader loader;
            if (_loaders.TryGetValue(bundleName, out loader)) return loader;
            BundleInfo info = BundleManifest.GetBundleInfo(bundleName);
            if (info == null) throw new KeyNotFoundException("The bundle '" + bundleName + "' is not in the manifest.");
            if (!chain.Add(info.Name)) throw new InvalidOperationException("The bundle '" + info.Name + "' depends on itself.");
            BundleLoader[] dependencies = info.Dependencies.Where(d => !string.IsNullOrEmpty(d)).Select(d => GetLoader(d, chain)).ToArray();
            chain.Remove(info.Name);
            loader = _builder.Create(this, info, dependencies);
            if (loader == null) throw new InvalidOperationException("The loader builder made no loader for '" + info.Name + "'.");
            _loaders[info.Name] = loader;
            return loader;
        }

        /// <summary>The loaders not yet loaded, dependencies before the bundles that need them.</summary>
        static List<BundleLoader> LoadOrder(BundleLoader main)
        {
            var order = new List<BundleLoader>();
            Visit(main, order);
            return order;
        }

        static void Visit(BundleLoader loader, List<BundleLoader> order)
        {
            if (loader == null || loader.IsLoaded || order.Contains(loader)) return;
            foreach (BundleLoader dependency in loader.Dependencies) Visit(dependency, order);
            order.Add(loader);
        }
    }
}
