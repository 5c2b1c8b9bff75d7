/*
 * Checks that after launch BeginGame is hidden at first and, after one simulated second, is a
 * visible UIBeginGame window.
 */
using ClientCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void LauncherShowsTheBeginGameWindowAfterTheLogo()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            Assert.False(UIManager.instance.GetWindow("BeginGame").visible);
            Host.Wait(1f);
            BaseWindow window = UIManager.instance.GetWindow("BeginGame");
            Assert.IsType<UIBeginGame>(window);
            Assert.True(window.visible);
        }
    }
}
