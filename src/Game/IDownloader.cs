using System.Collections.Generic;
using Loxodon.Framework.Asynchronous;
using Loxodon.Framework.Bundles;

/// <summary>Downloads the bundle manifest and the bundles that changed. Nothing in the game starts a download.</summary>
public interface IDownloader
{
    IProgressResult<Progress, BundleManifest> DownloadManifest(string relativePath);

    IProgressResult<float, List<BundleInfo>> GetDownloadList(BundleManifest manifest);

    IProgressResult<Progress, bool> DownloadBundles(List<BundleInfo> bundles);
}
