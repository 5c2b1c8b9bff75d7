/*
 * Loads a prefab from Resources by folder and name and makes a copy under an optional parent. A
 * missing prefab is logged and gives null.
 */
using UnityEngine;

namespace ClientCore
{
    /// <summary>Makes objects from the prefabs in Resources.</summary>
    public class RPrefab : TSingleton<RPrefab>
    {
        private RPrefab()
        {
        }

        public GameObject Instantiate(string folder, string name, Transform parent = null)
        {
            GameObject prefab = Resources.Load<GameObject>(folder + "/" + name);
            if (prefab == null)
            {
                Debug.LogError(StringUtils.LinkText("No prefab [", folder, "/", name, "]"));
                return null;
            }
            // Passing false keeps the prefab's local placement relative to the parent, and the
            // rename below drops Unity's "(Clone)" suffix.
            GameObject obj = Object.Instantiate(prefab, parent, false);
            obj.name = name;
            return obj;
        }
    }
}
