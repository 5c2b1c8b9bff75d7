// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): mapping an asset path to the
// bundle that holds it.
using System;
using System.Linq;

namespace Loxodon.Framework.Bundles
{
    /// <summary>An asset's bundle and its path inside that bundle.</summary>
    public class AssetPathInfo
    {
        public AssetPathInfo(string bundleName, string assetName)
        {
            BundleName = bundleName;
            AssetName = assetName;
        }

        public string BundleName { get; private set; }
        public string AssetName { get; private set; }

        public override string ToString() { return BundleName + ":" + AssetName; }
    }

    public interface IPathInfoParser
    {
        /// <summary>The bundle holding the asset at path, or null when no bundle does.</summary>
        AssetPathInfo Parse(string path);
    }

    /// <summary>
    /// Maps a path to the bundle with the longest name that is a prefix of the path's folder (or of
    /// the path without its extension), compared case-insensitively on '/' boundaries: bundle
    /// "ui/icons" holds "UI/Icons/gold.png" and "ui/icons/shop/a.png", and bundle
    /// "audio/music/bgm_main" holds "audio/music/bgm_main.mp3".
    /// </summary>
    public class AutoMappingPathInfoParser : IPathInfoParser
    {
        readonly string[] _names;

        public AutoMappingPathInfoParser(BundleManifest manifest)
        {
            if (manifest == null) throw new ArgumentNullException("manifest");
            _names = manifest.GetAll().Select(b => b.Name).Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderByDescending(n => n.Length).ToArray();
        }

        public AssetPathInfo Parse(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = path.Replace('\\', '/').ToLowerInvariant();
            int slash = key.LastIndexOf('/');
            string folder = slash < 0 ? string.Empty : key.Substring(0, slash);
            int dot = key.LastIndexOf('.');
            string stem = dot > slash ? key.Substring(0, dot) : key;
            foreach (string name in _names)
            {
                string n = name.Replace('\\', '/').ToLowerInvariant().TrimEnd('/');
                if (n.Length == 0) continue;
                if (folder == n || folder.StartsWith(n + "/", StringComparison.Ordinal) || stem == n)
                    return new AssetPathInfo(name, path);
            }
            return null;
        }
    }
}
