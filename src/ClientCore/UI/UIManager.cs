using System;
using System.Collections.Generic;
using Loxodon.Framework.Contexts;
using UnityEngine;

namespace ClientCore
{
    /// <summary>
    /// Loads windows by their UIConfig name into the layers of the UI root, and shows, hides and
    /// destroys them. A window is the BaseWindow on the root of its prefab (the row's path).
    /// </summary>
    public class UIManager : TSingleton<UIManager>
    {
        private GameObject _root;
        private readonly Dictionary<string, BaseWindow> _windows = new Dictionary<string, BaseWindow>();

        /// <summary>Screen units per canvas unit.</summary>
        public float scaleFactor = 1f;

        private UIManager()
        {
        }

        public Transform root
        {
            get
            {
                if (_root == null)
                {
                    _root = new GameObject("UIRoot");
                    _root.AddComponent<Canvas>();
                    GameObject.DontDestroyOnLoad(_root);
                    foreach (UILayer layer in Enum.GetValues(typeof(UILayer)))
                    {
                        var layerObj = new GameObject(layer.ToString());
                        layerObj.transform.SetParent(_root.transform, false);
                    }
                }
                return _root.transform;
            }
        }

        private TableRowUIConfig FindConfig(string name)
        {
            Table<TableRowUIConfig> table = TSingleton<TableDB>.Singleton.UIConfigTable;
            for (int i = 0, count = table.RowCount(); i < count; ++i)
            {
                var row = table.GetRowByIndex(i);
                if (row.m_Name == name)
                    return row;
            }
            return null;
        }

        /// <summary>Loads the window (hidden) if it is not loaded yet and hands it to the callback.</summary>
        public void LoadWindow(string name, UILayer layer, Action<BaseWindow> callback)
        {
            BaseWindow window = Load(name, layer);
            if (window != null && callback != null)
                callback(window);
        }

        private BaseWindow Load(string name, UILayer? layer)
        {
            BaseWindow window = GetWindow(name);
            if (window != null)
                return window;

            TableRowUIConfig config = FindConfig(name);
            if (config == null)
            {
                Debug.LogError(StringUtils.LinkText("UIConfig has no window [", name, "]"));
                return null;
            }
            AssetBundleManager bundleManager = Context.GetApplicationContext().GetService<AssetBundleManager>();
            GameObject prefab = bundleManager.LoadAsset<GameObject>(config.m_Path);
            if (prefab == null)
            {
                Debug.LogError(StringUtils.LinkText("Window prefab missing [", config.m_Path, "]"));
                return null;
            }
            UILayer windowLayer = layer ?? (UILayer)config.layer;
            GameObject windowObject = UnityEngine.Object.Instantiate(prefab, root.Find(windowLayer.ToString()), false);
            windowObject.name = name;
            windowObject.SetActive(false);
            window = windowObject.GetComponent<BaseWindow>() ?? windowObject.AddComponent<BaseWindow>();
            window.windowName = name;
            window.layer = windowLayer;
            _windows[name] = window;
            window.Create();
            return window;
        }

        public BaseWindow ShowWindow(string name)
        {
            return ShowWindow(name, null);
        }

        /// <summary>Shows the window in the layer of its UIConfig row.</summary>
        public BaseWindow ShowWindow(string name, object[] param)
        {
            return Show(Load(name, null), param, null, false);
        }

        /// <summary>Shows the window in the given layer; topMost puts it above its layer's other windows.</summary>
        public BaseWindow ShowWindow(string name, object[] param, UILayer layer, Action<BaseWindow> callback = null, bool topMost = false)
        {
            return Show(Load(name, layer), param, callback, topMost);
        }

        /// <summary>Shows a window that every scene shares.</summary>
        public BaseWindow ShowCommonWindow(string name)
        {
            return ShowWindow(name, Constants.EMPTY_PARAM);
        }

        private BaseWindow Show(BaseWindow window, object[] param, Action<BaseWindow> callback, bool topMost)
        {
            if (window == null)
                return null;
            if (topMost)
                window.transform.SetAsLastSibling();
            window.Show(param ?? Constants.EMPTY_PARAM);
            if (callback != null)
                callback(window);
            return window;
        }

        public void HideWindow(string name)
        {
            BaseWindow window = GetWindow(name);
            if (window != null)
                window.Hide();
        }

        public BaseWindow GetWindow(string name)
        {
            BaseWindow window;
            if (_windows.TryGetValue(name, out window) && window != null)
                return window;
            _windows.Remove(name);
            return null;
        }

        /// <summary>The loaded window as T; without ignoreMissing a window that is not loaded is logged.</summary>
        public T GetWindow<T>(string name, bool ignoreMissing) where T : BaseWindow
        {
            T window = GetWindow(name) as T;
            if (window == null && !ignoreMissing)
                Debug.LogWarning(StringUtils.LinkText("Window not loaded [", name, "]"));
            return window;
        }

        public void DestroyWindow(string name)
        {
            BaseWindow window = GetWindow(name);
            if (window == null)
                return;
            _windows.Remove(name);
            UnityEngine.Object.Destroy(window.gameObject);
        }

        /// <summary>
        /// A scene is entered: the windows loaded for the scene that was left (their UIConfig row
        /// names one scene type) are destroyed, so they are made anew for this one; the windows that
        /// several scene types share stay.
        /// </summary>
        public void OnSceneEntered()
        {
            foreach (string name in new List<string>(_windows.Keys))
            {
                TableRowUIConfig config = FindConfig(name);
                if (config != null && config.m_SceneType.Length == 1)
                    DestroyWindow(name);
            }
        }

        /// <summary>Loads the bundles of a scene type, then calls back.</summary>
        public void PreLoadBundle(int sceneType, Action callback)
        {
            Context.GetApplicationContext().GetService<AssetBundleManager>().PreLoadBundles(sceneType, callback, false);
        }
    }
}
