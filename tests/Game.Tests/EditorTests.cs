using ClientCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EditorTests
    {
        [Fact]
        public void EditorStartReachesTheHall()
        {
            GameHost.Reset();
            new GameObject("EditorLauncher").AddComponent<EditorLauncher>();
            Host.Frames(3);
            // InGameState's ClientManager.StartGame shows the main panel (a first run's story then hides it).
            Assert.IsType<MainPanelControl>(UIManager.instance.GetWindow("MainPanel"));
        }
    }
}
