/*
 * StatManager turns each report's enum values into strings with ToString and passes them to every
 * IStat given to Add, in the order they were added. Event and FirstEvent also turn the parameter
 * keys into names. Until a service is added, reports go nowhere.
 */
using ClientCore;
using System.Collections.Generic;
using UnityEngine;

public enum StatEvent
{
    BootstrapTime,
    First_Open,
    GameLaunch,
    FirstStart_Loading,
    Start_Loading,
    FirstEnd_Loading,
    End_Loading,
    OpenSpecialPackage,
    BuySpecialPackage,
    BuySpecialPackageFailed,
    OpenGoldPackage,
    BuyGoldPackage,
    BuyGoldPackageFailed,
    OpenNewUserPackage,
    BuyNewUserPackage,
    BuyNewUserPackageFailed,
    BuyHolidayPackage,
    BuyHolidayPackageFailed,
}

public enum StatEventParam
{
    BootstrapTime,
    Item_Id,
    Package_Count,
}

/// <summary>Operations the player (or a tester) triggers by hand.</summary>
public enum StatOpEvent
{
    AutoTest,
}

public enum StatBonusSource
{
    PassLevel,
}

public enum StatPaySource
{
    GooglePlay,
}

/// <summary>One analytics service that StatManager reports to.</summary>
public interface IStat
{
    void Event(string name, Dictionary<string, string> param);
    void SetUserLevel(int level);
    void Pay(double amount, string source, string item, int count, double price);
    void Buy(string item, int count, double price);
    void Bonus(int amount, string source);
    void OnApplicationPause(bool pause);
}

/// <summary>
/// Reports the game's events to every analytics service added to it. A first event is reported
/// only once for this install (kept in PlayerPrefs).
/// </summary>
public class StatManager : TSingleton<StatManager>
{
    private readonly List<IStat> _stats = new List<IStat>();

    public void Add(IStat stat)
    {
        _stats.Add(stat);
    }

    /// <summary>
    /// Builds a new dictionary keyed by each member's name, so Item_Id becomes "Item_Id". A null
    /// param gives an empty dictionary, so services never receive null here.
    /// </summary>
    private static Dictionary<string, string> Names(Dictionary<StatEventParam, string> param)
    {
        var names = new Dictionary<string, string>();
        if (param != null)
            foreach (var pair in param)
                names[pair.Key.ToString()] = pair.Value;
        return names;
    }

    public void Event(StatEvent statEvent, Dictionary<StatEventParam, string> param = null)
    {
        // Names runs once for each service, so every service gets its own dictionary, and one
        // service changing it cannot affect another.
        foreach (IStat stat in _stats)
            stat.Event(statEvent.ToString(), Names(param));
    }

    public void FirstEvent(StatEvent statEvent, Dictionary<StatEventParam, string> param = null)
    {
        // For First_Open the key is "Stat_First_First_Open". The flag is set before the event is
        // reported, so even if no service was added yet, FirstEvent will not report this event
        // again.
        string key = "Stat_First_" + statEvent;
        if (PlayerPrefs.HasKey(key))
            return;
        PlayerPrefs.SetInt(key, 1);
        Event(statEvent, param);
    }

    public void OperateEvent(StatOpEvent opEvent)
    {
        // Operator events carry an empty parameter dictionary.
        foreach (IStat stat in _stats)
            stat.Event(opEvent.ToString(), new Dictionary<string, string>());
    }

    public void SetUserLevel(int level)
    {
        foreach (IStat stat in _stats)
            stat.SetUserLevel(level);
    }

    public void Bonus(int amount, StatBonusSource source)
    {
        foreach (IStat stat in _stats)
            stat.Bonus(amount, source.ToString());
    }

    public void Pay(double amount, StatPaySource source, string item, int count, double price)
    {
        // Only source is converted, so GooglePlay reaches each service as "GooglePlay".
        foreach (IStat stat in _stats)
            stat.Pay(amount, source.ToString(), item, count, price);
    }

    public void Buy(string item, int count, double price)
    {
        foreach (IStat stat in _stats)
            stat.Buy(item, count, price);
    }

    public void OnApplicationPause(bool pause)
    {
        foreach (IStat stat in _stats)
            stat.OnApplicationPause(pause);
    }
}
