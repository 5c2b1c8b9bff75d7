// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): bundle descriptions, the bundle
// manifest and its file, and the bundle directories (read-only, storable, cache).
//
// The manifest file is JSON (read with System.Text.Json, names case-insensitive):
//   {"Version":"1.0","DefaultVariant":"",
//    "Bundles":[{"Name":"audio/music/bgm_main","Filename":"bgm_main.bundle","Encoding":"",
//                "IsEncrypted":false,"Priority":2,"Variant":"","Dependencies":[]}]}
// Name is the bundle's name (what GetBundle/LoadBundle take), Filename the bundle's file name
// relative to the bundle directory, Dependencies the names of the bundles it needs. Missing
// strings read as "", a missing Dependencies as none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Loxodon.Framework.Bundles
{
    public static class BundleSetting
    {
        /// <summary>The manifest's file name in a bundle directory.</summary>
        public static string ManifestFilename = "manifest.dat";
    }

    public class BundleInfo
    {
        string _encoding = string.Empty, _variant = string.Empty;
        string[] _dependencies = new string[0];

        public BundleInfo(string name, string filename)
        {
            Name = name;
            Filename = filename;
        }

        public string Name { get; set; }
        public string Filename { get; set; }
        /// <summary>The encryption algorithm's name (e.g. "RIJNDAEL128"), "" when not encrypted.</summary>
        public string Encoding { get { return _encoding; } set { _encoding = value ?? string.Empty; } }
        public bool IsEncrypted { get; set; }
        public int Priority { get; set; }
        public string Variant { get { return _variant; } set { _variant = value ?? string.Empty; } }
        public string[] Dependencies { get { return _dependencies; } set { _dependencies = value ?? new string[0]; } }

        public override string ToString() { return Name + " (" + Filename + ")"; }
    }

    public class BundleManifest
    {
        readonly BundleInfo[] _bundles;
        string[] _activeVariants = new[] { string.Empty };

        public BundleManifest(IEnumerable<BundleInfo> bundles, string version = "", string defaultVariant = "")
        {
            _bundles = (bundles ?? Enumerable.Empty<BundleInfo>()).Where(b => b != null && !string.IsNullOrEmpty(b.Name)).ToArray();
            Version = version ?? string.Empty;
            DefaultVariant = defaultVariant ?? string.Empty;
        }

        public string Version { get; private set; }
        public string DefaultVariant { get; private set; }

        /// <summary>The variants in use, the later ones preferred when a bundle has several.</summary>
        public string[] ActiveVariants
        {
            get { return _activeVariants; }
            set { _activeVariants = value ?? new string[0]; }
        }

        public BundleInfo[] GetAll() { return (BundleInfo[])_bundles.Clone(); }

        /// <summary>
        /// The bundle of that name (case-insensitive), or null. Of several variants it picks the one
        /// latest in ActiveVariants, else the default variant, else the first listed.
        /// </summary>
        public BundleInfo GetBundleInfo(string bundleName)
        {
            if (string.IsNullOrEmpty(bundleName)) return null;
            BundleInfo[] candidates = _bundles.Where(b => string.Equals(b.Name, bundleName, StringComparison.OrdinalIgnoreCase)).ToArray();
            if (candidates.Length <= 1) return candidates.FirstOrDefault();
            for (int i = _activeVariants.Length - 1; i >= 0; i--)
            {
                string v = _activeVariants[i] ?? string.Empty;
                BundleInfo match = candidates.FirstOrDefault(b => string.Equals(b.Variant, v, StringComparison.OrdinalIgnoreCase));
                if (match != null) return match;
            }
            return candidates.FirstOrDefault(b => string.Equals(b.Variant, DefaultVariant, StringComparison.OrdinalIgnoreCase)) ?? candidates[0];
        }

        class ManifestData
        {
            public string Version { get; set; }
            public string DefaultVariant { get; set; }
            public List<BundleInfo> Bundles { get; set; }
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            WriteIndented = true,
        };

        /// <summary>Reads a manifest from its JSON text (the format at the top of this file).</summary>
        public static BundleManifest Parse(string json)
        {
            ManifestData data = JsonSerializer.Deserialize<ManifestData>(json, Options);
            if (data == null) throw new FormatException("The bundle manifest is empty.");
            return new BundleManifest(data.Bundles, data.Version, data.DefaultVariant);
        }
    }

    public interface IBundleManifestLoader
    {
        BundleManifest Load(string path);
    }

    public class BundleManifestLoader : IBundleManifestLoader
    {
        /// <summary>Reads the manifest file at path (a file path or a file:// URI).</summary>
        public BundleManifest Load(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            Uri uri;
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(path, UriKind.Absolute, out uri)) path = uri.LocalPath;
            if (!File.Exists(path)) throw new FileNotFoundException("The bundle manifest was not found: " + path, path);
            return BundleManifest.Parse(File.ReadAllText(path));
        }
    }

    public static class BundleUtil
    {
        static string WithSlash(string directory)
        {
            directory = directory.Replace('\\', '/');
            return directory.EndsWith("/") ? directory : directory + "/";
        }

        /// <summary>Application.streamingAssetsPath, with a trailing '/'.</summary>
        public static string GetReadOnlyDirectory() { return WithSlash(Application.streamingAssetsPath); }

        /// <summary>The "bundles" folder under Application.persistentDataPath, with a trailing '/'.</summary>
        public static string GetStorableDirectory() { return WithSlash(Path.Combine(Application.persistentDataPath, "bundles")); }

        /// <summary>The "cache" folder under Application.persistentDataPath, with a trailing '/'.</summary>
        public static string GetCacheDirectory() { return WithSlash(Path.Combine(Application.persistentDataPath, "cache")); }

        public static bool ExistsInCache(BundleInfo bundleInfo) { return Exists(GetCacheDirectory(), bundleInfo); }

        public static bool ExistsInStorableDirectory(BundleInfo bundleInfo) { return Exists(GetStorableDirectory(), bundleInfo); }

        public static bool ExistsInReadOnlyDirectory(BundleInfo bundleInfo) { return Exists(GetReadOnlyDirectory(), bundleInfo); }

        static bool Exists(string directory, BundleInfo bundleInfo)
        {
            if (bundleInfo == null) throw new ArgumentNullException("bundleInfo");
            return !string.IsNullOrEmpty(bundleInfo.Filename) && File.Exists(directory + bundleInfo.Filename);
        }
    }
}
