using System.IO;
using UnityEngine;

namespace ClientCore
{
    public static class PathUtils
    {
        /// <summary>The folder of the client tables: Table under the read-only (streaming assets) directory.</summary>
        public static string ClientTableWWWPath
        {
            get { return CombinePath(Application.streamingAssetsPath, "Table"); }
        }

        public static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}
