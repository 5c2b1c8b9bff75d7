/*
 * Test window whose play and FB handlers both destroy the "BeginGame" window. The FB listener is
 * added in OnCreated and removed in OnDestroy, which keeps the two calls paired.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUIBegionGame : BaseWindow {
    public Button fbButton;

    public TestUIBegionGame()
    {
    }

    protected override void OnCreated()
    {
        base.OnCreated();
        // ClickPlay gets no listener here; only fbButton is wired up in code.
        fbButton.onClick.AddListener(ClickFB);
    }

    public void ClickPlay()
    {
        ClientCore.UIManager.instance.DestroyWindow("BeginGame");
    }

    public void ClickFB()
    {
        ClientCore.UIManager.instance.DestroyWindow("BeginGame");
    }

    protected override void OnDestroy()
    {
        Debug.Log("Destroy");
        fbButton.onClick.RemoveListener(ClickFB);
    }
}
