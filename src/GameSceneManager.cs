/*
 * Loads a scene by config table id and turns the loader's raw progress into a smoothed value for a
 * caller's callback. LoadScene resets the progress fields and starts LoadSceneByCallback. That
 * method's callbacks write _progress and set _isSceneActivation once the scene is ready to
 * activate. Update must be called every frame: it reads those fields, moves the shown progress one
 * percent per call, and fires the completion callback when both are done. If autoSceneActive is
 * false, the caller must call ActiveScene to let the scene activate.
 */
using ClientCore;
using Loxodon.Framework.Bundles;
using Loxodon.Framework.Contexts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Scene = UnityEngine.SceneManagement.Scene;

public class GameSceneManager
{
    private readonly IResources _resources;
    private ISceneLoadingResult<Scene> _loaderResult;
    /// <summary>
    /// Starts true, so ActiveScene does nothing until a LoadScene call passes false.
    /// </summary>
    private bool _autoSceneActive = true;
    private bool _isSceneActivation;
    private bool _isLoading;
    private bool _isUpdateProgress;
    /// <summary>
    /// Whole-number percent written by the loader's progress callback, for example 0.456 becomes 45
    /// because the cast truncates.
    /// </summary>
    private int _progress;
    private System.Action<float> _onProgress;
    private System.Action _onProgressCompleted;

    /// <summary>
    /// _curProgress climbs one step per Update toward _progress, and _updateProgress is the value
    /// that is actually reported, moved toward _curProgress / 100.
    /// </summary>
    private int _curProgress = 0;
    private float _updateProgress = 0;

    public GameSceneManager()
    {
        _resources = context.GetService<IResources>();
    }

    private ApplicationContext context
    {
        get
        {
            return Context.GetApplicationContext();
        }
    }

    public void ActiveScene()
    {
        // With auto activation on, the state callback has already allowed activation, so there is
        // nothing to do here.
        if(_loaderResult == null || _autoSceneActive)
        {
            return;
        }

        _loaderResult.AllowSceneActivation = true;
    }

    private void LoadSceneByCallback(string sceneName, ClientCore.SceneType scenetype = ClientCore.SceneType.GAME)
    {
        _loaderResult = _resources.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Single);
        // Activation is held back so the SceneActivationReady state is reached first; activation
        // is then allowed either there or later through ActiveScene.
        _loaderResult.AllowSceneActivation = false;

        _loaderResult.OnProgressCallback(p =>
        {
            _progress = (int)(p * 100);
        });
        _loaderResult.OnStateChangedCallback(state =>
        {
            if (state == LoadState.Failed)
            {
                UnityEngine.Debug.LogFormat("Loads scene '{0}' failure.Error:{1}", sceneName, _loaderResult.Exception);
            }
            else if (state == LoadState.Completed)
            {
                UnityEngine.Debug.LogFormat("Loads scene '{0}' completed.", sceneName);
                // Only hall scenes switch the sound manager's scene here.
                if(scenetype == ClientCore.SceneType.HALL)
                { 
                    SoundManager.instance.SwitchScene(scenetype);
                }
            }
            else if (state == LoadState.AssetBundleLoaded)
            {
                UnityEngine.Debug.LogFormat("The AssetBundle has been loaded.");
            }
            else if (state == LoadState.SceneActivationReady)
            {
                UnityEngine.Debug.LogFormat("Ready to activate the scene.");
                if(_autoSceneActive)
                { 
                    _loaderResult.AllowSceneActivation = true;
                }
                // Set even without auto activation, because Update waits for this flag together
                // with _progress reaching 100 before it reports completion.
                _isSceneActivation = true;
            }
        });
    }

    public void LoadScene(int tableID, System.Action<float> onProgress, System.Action onProgressCompleted, bool autoSceneActive = true)
    {
        // An unknown id logs an error and returns without resetting any state, so neither callback
        // ever fires.
        if (!TSingleton<TableDB>.Singleton.SceneConfigTable.ContainsRow(tableID))
        {
            UnityEngine.Debug.LogError(StringUtils.LinkText("Init Scene Error! table id error! table id is[", tableID, "]"));
            return;
        }

        TableRowSceneConfig sceneConfig = TSingleton<TableDB>.Singleton.SceneConfigTable[tableID];
        if (sceneConfig != null)
        {
            _progress = 0;
            _curProgress = 0;
            _updateProgress = 0;
            //开始记录进度
            _isUpdateProgress = true;

            _isSceneActivation = false;
            _onProgress = onProgress;
            _onProgressCompleted = onProgressCompleted;
            _autoSceneActive = autoSceneActive;

            if (sceneConfig.m_SceneType == (int)ClientCore.SceneType.HALL)
            {
                LoadSceneByCallback("Scene/" + sceneConfig.m_SceneName + ".unity", ClientCore.SceneType.HALL);
            }
            else
            {
                LoadSceneByCallback("Scene/" + sceneConfig.m_SceneName + ".unity", ClientCore.SceneType.GAME);
            }
        }
    }

    public void Update()
    {
        if (_isUpdateProgress == false)
            return;

        // Reports above 97 are raised to 100, because the completion branch below waits for
        // exactly 100.
        if(_progress > 97)
        {
            _progress = 100;
        }

        if (_curProgress <= _progress)
        {
            _curProgress++;

            // The step limit of 30 * deltaTime is much larger than the 0.01 gap, so the shown
            // value usually lands on _curProgress / 100. Going from 0 to 100 therefore takes at
            // least a hundred Update calls, however fast the load is.
            _updateProgress = Mathf.MoveTowards(_updateProgress, _curProgress / 100.0f, 30 * Time.deltaTime);

            if (_onProgress != null)
            {
                _onProgress(_updateProgress);
            }
        }
        else if (_progress == 100 && _isSceneActivation)
        {
            // Turning the flag off makes later Updates return early, so the completion callback
            // fires once per LoadScene.
            _isUpdateProgress = false;
            if (_onProgressCompleted != null)
            {
                _onProgressCompleted();
            }
        }
    }
}
