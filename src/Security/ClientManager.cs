using ClientCore;

namespace Security
{
    /// <summary>The signed-in game: StartGame opens the hall, Update runs every frame while in the game.</summary>
    public class ClientManager
    {
        public void StartGame()
        {
            UIManager.instance.DestroyWindow("BeginGame");
            UIManager.instance.HideWindow("BlackScreen");
            UIManager.instance.ShowWindow("MainPanel", null, UILayer.Popup);
        }

        public void Update()
        {
            Stamina.instance.Recover();
            ClientCore.Scene.Singleton.Update();
        }
    }
}
