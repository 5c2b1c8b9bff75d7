// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): bundle loaders and the builder
// that chooses one per bundle. A bundle here is the folder of its Uri: its assets are files read
// from that folder (asset paths are relative to it); nothing is downloaded or decrypted.
using System;
using System.IO;
using UnityEngine;

namespace Loxodon.Framework.Bundles
{
    public abstract class BundleLoader
    {
        IBundle _bundle;
        bool _loading;

        protected BundleLoader(Uri uri, BundleInfo bundleInfo, BundleLoader[] dependencies, BundleManager manager)
        {
            if (uri == null) throw new ArgumentNullException("uri");
            if (bundleInfo == null) throw new ArgumentNullException("bundleInfo");
            Uri = uri;
            BundleInfo = bundleInfo;
            Dependencies = dependencies ?? new BundleLoader[0];
            Manager = manager;
        }

        public Uri Uri { get; private set; }
        public BundleInfo BundleInfo { get; private set; }
        public BundleLoader[] Dependencies { get; private set; }
        public BundleManager Manager { get; private set; }

        public bool IsLoaded { get { return _bundle != null; } }

        /// <summary>Loads the dependencies, then this bundle; later calls return the same bundle.</summary>
        public IBundle Load()
        {
            if (_bundle != null) return _bundle;
            if (_loading) throw new InvalidOperationException("The bundle '" + BundleInfo.Name + "' depends on itself.");
            _loading = true;
            try
            {
                foreach (BundleLoader dependency in Dependencies)
                    if (dependency != null) dependency.Load();
                _bundle = LoadBundle();
            }
            finally { _loading = false; }
            return _bundle;
        }

        protected abstract IBundle LoadBundle();

        /// <summary>The folder that the bundle's assets are read from: the folder of the Uri.</summary>
        protected string GetDirectory()
        {
            if (!Uri.IsFile) throw new NotSupportedException("Only local bundles can be loaded here, not " + Uri + ".");
            return Path.GetDirectoryName(Uri.LocalPath);
        }

        public override string ToString() { return GetType().Name + " " + BundleInfo.Name + " " + Uri; }
    }

    /// <summary>Loads a plain (not encrypted) bundle.</summary>
    public class WWWBundleLoader : BundleLoader
    {
        public WWWBundleLoader(Uri uri, BundleInfo bundleInfo, BundleLoader[] dependencies, BundleManager manager, bool useCache)
            : base(uri, bundleInfo, dependencies, manager)
        {
            UseCache = useCache;
        }

        public bool UseCache { get; private set; }

        protected override IBundle LoadBundle() { return new FolderBundle(BundleInfo.Name, GetDirectory()); }
    }

    /// <summary>
    /// The loader for an encrypted bundle. Bundles here are not encrypted, so it decrypts nothing:
    /// it checks that its decryptor is the bundle's algorithm and reads the files as they are.
    /// </summary>
    public class CryptographBundleLoader : BundleLoader
    {
        public CryptographBundleLoader(Uri uri, BundleInfo bundleInfo, BundleLoader[] dependencies, BundleManager manager, IDecryptor decryptor)
            : base(uri, bundleInfo, dependencies, manager)
        {
            if (decryptor == null) throw new ArgumentNullException("decryptor");
            Decryptor = decryptor;
        }

        public IDecryptor Decryptor { get; private set; }

        protected override IBundle LoadBundle()
        {
            if (BundleInfo.IsEncrypted && !string.Equals(BundleInfo.Encoding, Decryptor.AlgorithmName))
                throw new NotSupportedException(string.Format("The bundle '{0}' is encrypted with '{1}', not '{2}'.", BundleInfo.Name, BundleInfo.Encoding, Decryptor.AlgorithmName));
            return new FolderBundle(BundleInfo.Name, GetDirectory());
        }
    }

    public interface ILoaderBuilder
    {
        BundleLoader Create(BundleManager manager, BundleInfo bundleInfo, params BundleLoader[] dependencies);
    }

    public abstract class AbstractLoaderBuilder : ILoaderBuilder
    {
        /// <param name="baseUri">The bundles' folder; a trailing '/' is added when missing, so that file names resolve inside it.</param>
        protected AbstractLoaderBuilder(Uri baseUri)
        {
            if (baseUri == null) throw new ArgumentNullException("baseUri");
            if (!baseUri.AbsolutePath.EndsWith("/") && string.IsNullOrEmpty(baseUri.Query) && string.IsNullOrEmpty(baseUri.Fragment))
                baseUri = new Uri(baseUri.AbsoluteUri + "/");
            BaseUri = baseUri;
        }

        protected Uri BaseUri { get; private set; }

        public abstract BundleLoader Create(BundleManager manager, BundleInfo bundleInfo, params BundleLoader[] dependencies);
    }
}
