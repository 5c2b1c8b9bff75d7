using System;
using ClientCore;
using UnityEngine;

/// <summary>The times of the weekly gift windows, and whether the piggy bank may open again.</summary>
public class PiggyGiftManager : TSingleton<PiggyGiftManager>
{
    /// <summary>Days after the last piggy bank opened before another may open.</summary>
    private const int OpenAgainDays = 7;

    private PiggyGiftManager()
    {
    }

    /// <summary>
    /// The window of week number week of now's month (weeks start on Monday; week 1 holds the 1st):
    /// from startDay (1 Monday ... 7 Sunday) at startHour:00 to endDay at endHour:00.
    /// </summary>
    public void GetWeekTime(DateTime now, ref DateTime start, ref DateTime end, int startDay, int endDay, int startHour, int endHour, int week)
    {
        DateTime first = new DateTime(now.Year, now.Month, 1);
        int offset = ((int)first.DayOfWeek + 6) % 7;
        DateTime monday = first.AddDays(7 * (week - 1) - offset);
        start = monday.AddDays(startDay - 1).AddHours(startHour);
        end = monday.AddDays(endDay - 1).AddHours(endHour);
    }

    /// <summary>Whether the piggy bank may open: it never opened, or it last opened a week ago or more.</summary>
    public bool JudgeTime()
    {
        string last = GameRecord.User.LastPiggyGiftOpenTime;
        return string.IsNullOrEmpty(last) || (DateTime.Now - DateTime.Parse(last)).TotalDays >= OpenAgainDays;
    }
}

/// <summary>The restaurants' offline profits of the day.</summary>
public class ProfitManager : TSingleton<ProfitManager>
{
    public int HotDogsProfitsCount;
    public int SimpleRestuarantProfitsCount;
    public int FrenchProfitsCount;
    /// <summary>The day's profits, kept in the record so that a restart on the same day shows the same sum.</summary>
    public int profitsCount
    {
        get { return GameRecord.User.IntProfitsCount; }
        set { GameRecord.User.IntProfitsCount = value; }
    }
    /// <summary>The highest restaurant that earned (1 hot dogs, 2 simple restaurant, 3 French).</summary>
    public int profitsId;
    /// <summary>Seconds until the profits may be taken again: the next day (SystemTime.Day) begins at local midnight.</summary>
    public float ProfitsTime
    {
        get { return (float)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalSeconds; }
    }

    private ProfitManager()
    {
    }

    /// <summary>A new day's profits are ready to be taken.</summary>
    public void InitState()
    {
        GameRecord.User.IsProfitsTime = false;
    }
}

/// <summary>The story points of the hall map.</summary>
public class StoryPointManager
{
}

public static class UIHelper
{
    /// <summary>Starts the player's current level (the game scene); the activity is the one the level belongs to.</summary>
    public static void OpenStartGameWnd(ACTIVITY_TYPE activity)
    {
        ClientCore.Scene.Singleton.EnterScene(ClientCore.Scene.SceneType.GAME, GameRecord.User.level);
    }
}
