using UnityEngine;

/// <summary>
/// The one object of a manager behaviour, made when first asked for: from the prefab of its name
/// in Resources when there is one (it carries the manager's parts), else as a new object.
/// </summary>
public class Singleton<T> where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject prefab = Resources.Load<GameObject>(typeof(T).Name);
                GameObject obj = prefab != null ? Object.Instantiate(prefab) : new GameObject();
                obj.name = typeof(T).Name;
                Object.DontDestroyOnLoad(obj);
                _instance = obj.GetComponent<T>() ?? obj.AddComponent<T>();
            }
            return _instance;
        }
    }
}
