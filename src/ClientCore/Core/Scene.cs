using Loxodon.Framework.Contexts;
using UnityEngine;

namespace ClientCore
{
    /// <summary>
    /// Enters a scene of Scene.tab with a level: the scene loads through GameSceneManager (driven by
    /// Update each frame), and a level scene then switches in its sounds and builds its board.
    /// </summary>
    public class Scene : TSingleton<Scene>
    {
        /// <summary>Scene.tab ids.</summary>
        public enum SceneType
        {
            HALL = 2,
            GAME = 3,
        }

        private GameSceneManager _sceneManager;

        public int level { get; private set; }

        private Scene()
        {
        }

        public void EnterScene(SceneType sceneType, int level)
        {
            EnterScene((int)sceneType, level);
        }

        public void EnterScene(int sceneId, int level)
        {
            this.level = level;
            _sceneManager = Context.GetApplicationContext().GetService<GameSceneManager>();
            _sceneManager.LoadScene(sceneId, null, () => OnEntered(sceneId));
        }

        private void OnEntered(int sceneId)
        {
            TableRowSceneConfig config = TSingleton<TableDB>.Singleton.SceneConfigTable[sceneId];
            Debug.Log(StringUtils.LinkText("Entered scene ", config.m_SceneName, " level ", level));
            TSingleton<UIManager>.Singleton.OnSceneEntered();
            if (config.m_SceneType == (int)ClientCore.SceneType.GAME)
            {
                // The hall's load switches its own sounds; a level's holder is switched in here.
                SoundManager.instance.SwitchScene(ClientCore.SceneType.GAME);
                GridManager.Instance().StartLevel(level);
            }
        }

        public void Update()
        {
            if (_sceneManager != null)
                _sceneManager.Update();
        }
    }
}
