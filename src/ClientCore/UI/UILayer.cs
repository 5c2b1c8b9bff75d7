namespace ClientCore
{
    /// <summary>The UI root's layers, bottom to top. The UIConfig table's layer column holds these numbers.</summary>
    public enum UILayer
    {
        HUD = 1,
        Popup = 2,
        Effect = 3,
        Notice = 4,
        Guide = 5,
        Loading = 6,
    }

    /// <summary>The UIConfig table's IsPreLoad column.</summary>
    public enum WindowPreLoadType
    {
        None = 0,
        Preload = 1,
    }
}
