// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the name of the active
// scene. Scenes are not written: loading one changes the active scene's name and loads no objects.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene _active = new Scene { name = "Launcher" };

        public static Scene GetActiveScene() { return _active; }

        /// <summary>The scene named by path ("Scene/MainScene.unity" gives MainScene) becomes the active one.</summary>
        public static void LoadScene(string sceneName)
        {
            _active = new Scene { name = System.IO.Path.GetFileNameWithoutExtension(sceneName) };
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
    }
}
