// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): resources read from bundles, and
// scene loading. Scenes are not written: loading one reports its states and progress over frames
// (Host.Tick), then makes its name the active scene's; no objects are loaded.
using System;
using System.Collections.Generic;
using Loxodon.Framework.Asynchronous;
using Loxodon.Framework.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Loxodon.Framework.Bundles
{
    public enum LoadState
    {
        None,
        AssetBundleLoaded,
        SceneActivationReady,
        SceneActivation,
        Completed,
        Failed,
    }

    public interface ISceneLoadingResult<TScene> : IProgressResult<float, TScene>
    {
        /// <summary>While false, loading waits at SceneActivationReady. True by default.</summary>
        bool AllowSceneActivation { get; set; }

        /// <summary>Called on each state change; added once done, it is called at once with the last state.</summary>
        void OnStateChangedCallback(Action<LoadState> callback);

        void OnProgressCallback(Action<float> callback);
    }

    public class SceneLoadingResult : ProgressResult<float, Scene>, ISceneLoadingResult<Scene>
    {
        readonly List<Action<LoadState>> _stateCallbacks = new List<Action<LoadState>>();

        public SceneLoadingResult() { AllowSceneActivation = true; }

        public bool AllowSceneActivation { get; set; }

        public LoadState State { get; private set; }

        public void OnStateChangedCallback(Action<LoadState> callback)
        {
            if (callback == null) return;
            if (!IsDone) _stateCallbacks.Add(callback);
            else Raise(callback, State);
        }

        /// <summary>Moves to a state and tells the state callbacks (ignored once done; SetResult gives Completed, SetException Failed).</summary>
        public void SetState(LoadState state)
        {
            if (IsDone) return;
            ChangeState(state);
        }

        protected override void OnDone()
        {
            ChangeState(Exception != null ? LoadState.Failed : LoadState.Completed);
            _stateCallbacks.Clear();
        }

        void ChangeState(LoadState state)
        {
            State = state;
            foreach (Action<LoadState> callback in _stateCallbacks.ToArray()) Raise(callback, state);
        }

        static void Raise(Action<LoadState> callback, LoadState state)
        {
            try { callback(state); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public interface IResources
    {
        /// <summary>Loads a scene over the next frames; nothing is reported before the next frame.</summary>
        ISceneLoadingResult<Scene> LoadSceneAsync(string path, LoadSceneMode mode);

        IBundle GetBundle(string bundleName);

        /// <summary>The asset at path from the bundle that holds it (loaded now if needed), or null.</summary>
        T LoadAsset<T>(string path) where T : UnityEngine.Object;
    }

    public class BundleResources : IResources
    {
        public BundleResources(IPathInfoParser pathInfoParser, IBundleManager manager)
        {
            if (pathInfoParser == null) throw new ArgumentNullException("pathInfoParser");
            if (manager == null) throw new ArgumentNullException("manager");
            PathInfoParser = pathInfoParser;
            BundleManager = manager;
        }

        public IPathInfoParser PathInfoParser { get; private set; }
        public IBundleManager BundleManager { get; private set; }

        public IBundle GetBundle(string bundleName) { return BundleManager.GetBundle(bundleName); }

        public T LoadAsset<T>(string path) where T : UnityEngine.Object
        {
            AssetPathInfo info = PathInfoParser.Parse(path);
            if (info == null)
            {
                Debug.LogWarningFormat("No bundle holds the asset '{0}'.", path);
                return null;
            }
            return LoadBundleNow(info.BundleName).LoadAsset<T>(info.AssetName);
        }

        IBundle LoadBundleNow(string bundleName)
        {
            IBundle bundle = BundleManager.GetBundle(bundleName);
            if (bundle != null) return bundle;
            var manager = BundleManager as BundleManager;
            if (manager != null) return manager.LoadBundleNow(bundleName);
            IProgressResult<float, IBundle> result = BundleManager.LoadBundle(bundleName);
            if (!result.IsDone) throw new InvalidOperationException("The bundle '" + bundleName + "' is not loaded yet.");
            if (result.Exception != null) throw result.Exception;
            return result.Result;
        }

        /// <summary>
        /// One step a frame: progress 0.1 ... 0.9 (the scene's bundle, if a bundle holds the path, is
        /// loaded in the first), then AssetBundleLoaded, then SceneActivationReady; it waits there
        /// while AllowSceneActivation is false; then SceneActivation, the scene becomes the active
        /// one (SceneManager.LoadScene), progress 1, Completed with the active scene as Result.
        /// A failure gives Failed with the exception.
        /// </summary>
        public ISceneLoadingResult<Scene> LoadSceneAsync(string path, LoadSceneMode mode)
        {
            var result = new SceneLoadingResult();
            int step = 0;
            FrameLoop.Add(() =>
            {
                try
                {
                    if (result.IsDone) return true;
                    if (string.IsNullOrEmpty(path)) throw new ArgumentException("The scene path is empty.", "path");
                    step++;
                    if (step == 1)
                    {
                        AssetPathInfo info = PathInfoParser.Parse(path);
                        if (info != null) LoadBundleNow(info.BundleName);
                    }
                    if (step <= 9)
                    {
                        result.UpdateProgress(step / 10f);
                        return false;
                    }
                    if (step == 10)
                    {
                        result.SetState(LoadState.AssetBundleLoaded);
                        return false;
                    }
                    if (step == 11)
                    {
                        result.SetState(LoadState.SceneActivationReady);
                        return false;
                    }
                    if (!result.AllowSceneActivation) return false;
                    result.SetState(LoadState.SceneActivation);
                    SceneManager.LoadScene(path, mode);
                    result.UpdateProgress(1f);
                    result.SetResult(SceneManager.GetActiveScene());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
                return true;
            });
            return result;
        }
    }
}
