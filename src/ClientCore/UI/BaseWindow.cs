using ClientCore;
using Loxodon.Framework.Contexts;
using UnityEngine;

/// <summary>
/// A window of the UI root, made by UIManager from its prefab. Its lifecycle: OnCreated once when
/// loaded, OnInited before the first show, OnShow and ShowEffect on every show, OnBeforeHide and
/// OnHide on every hide, OnDestroy when destroyed. A window counts as visible once its show has
/// run, so hiding a window that is still being shown for the first time does nothing.
/// </summary>
public class BaseWindow : MonoBehaviour
{
    public string windowName;
    public UILayer layer;

    /// <summary>While a window that locks the camera is shown, the map camera does not move.</summary>
    protected bool lockCamera = true;

    private bool _inited;

    public bool visible { get; private set; }

    protected ApplicationContext context
    {
        get { return Context.GetApplicationContext(); }
    }

    internal void Create()
    {
        OnCreated();
    }

    public void Show(object[] param)
    {
        gameObject.SetActive(true);
        MapCamera mapCamera = FindObjectOfType<MapCamera>();
        if (lockCamera && mapCamera != null)
            mapCamera.operable = false;
        if (!_inited)
        {
            _inited = true;
            OnInited();
        }
        OnShow(param);
        ShowEffect();
        visible = true;
    }

    public void Hide()
    {
        if (!visible)
            return;
        OnBeforeHide();
        visible = false;
        gameObject.SetActive(false);
        MapCamera mapCamera = FindObjectOfType<MapCamera>();
        if (lockCamera && mapCamera != null)
            mapCamera.operable = true;
        OnHide();
    }

    /// <summary>Hides this window.</summary>
    public void Close()
    {
        Hide();
    }

    protected virtual void OnCreated()
    {
    }

    protected virtual void OnInited()
    {
    }

    protected virtual void OnShow(params object[] param)
    {
    }

    protected virtual void ShowEffect()
    {
    }

    protected virtual void OnBeforeHide()
    {
    }

    protected virtual void OnHide()
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
