/*
 * Picks a loader for each asset bundle. When caching is on, a plain (unencrypted) bundle already
 * in the cache gets a WWW loader on the base URI right away. Otherwise the base URI moves to the
 * storable directory or the read-only directory, whichever first holds the bundle, or stays on the
 * base URI if neither does. An encrypted bundle then needs a decryptor whose algorithm name equals
 * the bundle's encoding, or a NotSupportedException is thrown; a plain bundle gets a WWW loader.
 */
using Loxodon.Framework.Bundles;
using System;

public class CustomBundleLoaderBuilder : AbstractLoaderBuilder
{
    private bool useCache;
    private IDecryptor decryptor;

    public CustomBundleLoaderBuilder(Uri baseUri, bool useCache) : this(baseUri, useCache, null) { }

    public CustomBundleLoaderBuilder(Uri baseUri, bool useCache, IDecryptor decryptor) : base(baseUri)
    {
        this.useCache = useCache;
        this.decryptor = decryptor;
    }
	
	public override BundleLoader Create(BundleManager manager, BundleInfo bundleInfo, params BundleLoader[] dependencies)
    {
        Uri baseUri = this.BaseUri;

        // Only plain bundles load from the cache; an encrypted one goes on to its decryptor.
        if (useCache && !bundleInfo.IsEncrypted && BundleUtil.ExistsInCache(bundleInfo))
        {
            baseUri = this.BaseUri;
            return new WWWBundleLoader(new Uri(baseUri, bundleInfo.Filename), bundleInfo, dependencies, manager, useCache);
        }
        else if (BundleUtil.ExistsInStorableDirectory(bundleInfo))
        {
            baseUri = new Uri(BundleUtil.GetStorableDirectory());
        }
        else if (BundleUtil.ExistsInReadOnlyDirectory(bundleInfo))
        {
            baseUri = new Uri(BundleUtil.GetReadOnlyDirectory());
        }

        if (bundleInfo.IsEncrypted)
        {
            // With no decryptor, every encrypted bundle throws, even when a copy of it exists
            // locally.
            if (this.decryptor != null && bundleInfo.Encoding.Equals(this.decryptor.AlgorithmName))
                return new CryptographBundleLoader(new Uri(baseUri, bundleInfo.Filename), bundleInfo, dependencies, manager, decryptor);
            else
                throw new NotSupportedException(string.Format("Not support the encryption algorithm '{0}'.", bundleInfo.Encoding));
        }

        return new WWWBundleLoader(new Uri(baseUri, bundleInfo.Filename), bundleInfo, dependencies, manager, useCache);
    }
}
