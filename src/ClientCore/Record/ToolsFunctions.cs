using UnityEngine;

namespace ClientCore
{
    public static class ToolsFunctions
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

        /// <summary>A random whole number from min up to, not including, max.</summary>
        public static int GetRandom(int min, int max)
        {
            return Random.Range(min, max);
        }

        /// <summary>Sets the layer of the object, and of its children when recursive.</summary>
        public static void SetLayer(GameObject obj, int layer, bool recursive)
        {
            obj.layer = layer;
            if (!recursive)
                return;
            foreach (Transform child in obj.transform)
                SetLayer(child.gameObject, layer, true);
        }
    }
}
