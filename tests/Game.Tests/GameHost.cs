using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh player for each test: an empty scene and record, the game's singletons dropped.</summary>
    public static class GameHost
    {
        static readonly string Assets = FindAssets();

        static string FindAssets()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return Path.Combine(d.FullName, "Assets");
            throw new DirectoryNotFoundException("Assets");
        }

        /// <summary>Resets everything; the record starts empty unless keepRecord.</summary>
        public static void Reset(bool keepRecord = false)
        {
            Host.Reset();
            Host.DataPath = Assets;
            Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            if (!keepRecord)
                Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            ReloadPrefs();
            Ads.AdNetwork.HasFill = true;
            Assembly game = typeof(GameLauncher).Assembly;
            foreach (Type type in game.GetTypes())
            {
                Type holder = type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(ClientCore.TSingleton<>) ? type.BaseType : type;
                foreach (Type t in new[] { holder, type }.Distinct())
                {
                    if (t.IsGenericTypeDefinition) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsInitOnly && !f.IsLiteral && (f.FieldType == type || f.Name == "_singleton"))
                            f.SetValue(null, null);
                }
            }
            var handlers = typeof(SharpCore.Messaging.Messenger).GetField("_handlers", BindingFlags.Instance | BindingFlags.NonPublic);
            ((System.Collections.IDictionary)handlers.GetValue(SharpCore.Messaging.Messenger.Default)).Clear();
        }

        /// <summary>PlayerPrefs are read again from the current folder, as a new start would.</summary>
        public static void ReloadPrefs()
        {
            typeof(PlayerPrefs).GetField("_values", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>Starts the game as the Player does and runs frames.</summary>
        public static GameLauncher Launch(int frames)
        {
            var launcher = new GameObject("GameLauncher").AddComponent<GameLauncher>();
            Host.Frames(frames);
            return launcher;
        }

        /// <summary>Makes a scene object from placeholder lines, as a scene (or a prefab instance) would hold it.</summary>
        public static GameObject Make(string name, params string[] lines)
        {
            GameObject go = UnityEngine.Object.Instantiate(Placeholders.LoadPrefab(name, lines));
            go.name = name;
            return go;
        }

        /// <summary>Calls the message method on the object's components, as GameObject.SendMessage does.</summary>
        public static void Send(GameObject target, string method)
        {
            foreach (Component c in target.GetComponents<Component>())
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    m.Invoke(c, null);
                    break;
                }
        }

        /// <summary>How many listeners the event holds.</summary>
        public static int ListenerCount(UnityEngine.Events.UnityEvent e)
        {
            return ((System.Collections.IList)typeof(UnityEngine.Events.UnityEvent).GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(e)).Count;
        }

        /// <summary>The loaded window's object, or null.</summary>
        public static GameObject Window(string name)
        {
            BaseWindow window = ClientCore.UIManager.instance.GetWindow(name);
            return window == null ? null : window.gameObject;
        }

        /// <summary>Starts the game with a player past the first story, waits for the loading screen and plays: the hall opens.</summary>
        public static MainPanelControl Hall(bool keepRecord = false)
        {
            Reset(keepRecord);
            ClientCore.GameRecord.User.GuideId = 0;
            ClientCore.GameRecord.User.IsFinishGuide = 1;
            Launch(1);
            Host.Wait(5f);
            ((UIBeginGame)ClientCore.UIManager.instance.GetWindow("BeginGame")).ClickPlay();
            Host.Frames(2);
            return MainPanelControl.instance;
        }
    }
}
