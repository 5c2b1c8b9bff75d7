// Stand-ins for the analytics services (Facebook, Firebase, UMeng, TelleVan, Adjust): there are no
// such services here, so each prints what it is sent. Facebook's and Firebase's go through their
// SDKs' stand-ins, which print.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Prints every report with the service's name.</summary>
public class PrintStat : IStat
{
    private readonly string _service;

    public PrintStat(string service)
    {
        _service = service;
    }

    /// <summary>
    /// An empty dictionary adds nothing. Otherwise the pairs are joined in enumeration order, so
    /// {"level":"3"} gives " {level=3}".
    /// </summary>
    protected static string Text(Dictionary<string, string> param)
    {
        return param.Count == 0 ? string.Empty : " {" + string.Join(", ", param.Select(p => p.Key + "=" + p.Value)) + "}";
    }

    public virtual void Event(string name, Dictionary<string, string> param)
    {
        Debug.Log("[" + _service + "] event " + name + Text(param));
    }

    /// <summary>
    /// SetUserLevel, Pay, Buy and Bonus all report through the virtual Event. A subclass that
    /// overrides Event, such as FBStat or FirebaseStat, therefore receives them as named events
    /// too.
    /// </summary>
    public void SetUserLevel(int level)
    {
        Event("UserLevel", new Dictionary<string, string> { { "level", level.ToString() } });
    }

    public void Pay(double amount, string source, string item, int count, double price)
    {
        Event("Pay", new Dictionary<string, string> { { "amount", amount.ToString() }, { "source", source }, { "item", item }, { "count", count.ToString() } });
    }

    public void Buy(string item, int count, double price)
    {
        Event("Buy", new Dictionary<string, string> { { "item", item }, { "count", count.ToString() }, { "price", price.ToString() } });
    }

    public void Bonus(int amount, string source)
    {
        Event("Bonus", new Dictionary<string, string> { { "amount", amount.ToString() }, { "source", source } });
    }

    /// <summary>
    /// Pause and resume are not reported by any of these services.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
    }
}

public class FBStat : PrintStat
{
    public FBStat() : base("Facebook") { }

    /// <summary>
    /// Replaces printing. Each string value is boxed to object for LogAppEvent's parameter
    /// dictionary, and the value to sum is left null.
    /// </summary>
    public override void Event(string name, Dictionary<string, string> param)
    {
        Facebook.Unity.FB.LogAppEvent(name, null, param.ToDictionary(p => p.Key, p => (object)p.Value));
    }
}

public class FirebaseStat : PrintStat
{
    public FirebaseStat() : base("Firebase") { }

    public override void Event(string name, Dictionary<string, string> param)
    {
        // Each pair becomes one Firebase Parameter with a string value, in the dictionary's
        // enumeration order.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(name, param.Select(p => new Firebase.Analytics.Parameter(p.Key, p.Value)).ToArray());
    }
}

/// <summary>
/// UMeng, TelleVan and Adjust keep the printing Event and differ only by the name in brackets, as
/// in "[Adjust] event Buy {item=..., count=1, price=...}".
/// </summary>
public class UMengStat : PrintStat
{
    public UMengStat() : base("UMeng") { }
}

public class TelleVanStat : PrintStat
{
    public TelleVanStat() : base("TelleVan") { }
}

public class AdjustStat : PrintStat
{
    public AdjustStat() : base("Adjust") { }
}
