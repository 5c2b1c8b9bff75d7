using ClientCore;
using SharpCore;
using System;
using UnityEngine;

/// <summary>Where gold comes from.</summary>
public enum CurrencyType
{
    GAMEVICTORY,
    PROFITS,
    SPECIALOFFER,
    BEGINNERGIFT,
    HOLIDAYGIFT,
}

/// <summary>The player's gold (the record's silver).</summary>
public class CurrencyManager : TSingleton<CurrencyManager>
{
    public int Silver
    {
        get { return GameRecord.User.silver; }
    }

    public void AddSilver(int count, CurrencyType source)
    {
        GameRecord.User.silver += count;
        Debug.Log(StringUtils.LinkText("gold +", count, " (", source, ")"));
        GameRecord.Singleton.SaveUser(true);
    }
}

/// <summary>The player's line power: won in levels, spent on story points.</summary>
public class LinePower : TSingleton<LinePower>
{
    public int linePower
    {
        get { return GameRecord.User.linePower; }
    }

    public void AddLinePower(int count)
    {
        GameRecord.User.linePower += count;
        GameRecord.Singleton.SaveUser(true);
    }

    /// <summary>Spends count if there is enough; returns whether it was spent.</summary>
    public bool UseLinePower(int count)
    {
        if (GameRecord.User.linePower < count)
            return false;
        GameRecord.User.linePower -= count;
        GameRecord.Singleton.SaveUser(true);
        return true;
    }
}

/// <summary>
/// The player's stamina. Below the maximum (GameConfig row 1) one point comes back every
/// StaminaPiece seconds after the record's staminaLastTime.
/// </summary>
public class Stamina : TSingleton<Stamina>
{
    private static TableGameConfig Config
    {
        get { return TSingleton<TableDB>.Singleton.GameCofnigTable[TableGameConfig.GAME_CONFIG_DEFAULT_ID]; }
    }

    public int stamina
    {
        get { return GameRecord.User.stamina; }
    }

    public int maxStamina
    {
        get { return Config.m_MaxStamina; }
    }

    /// <summary>Milliseconds between two recovered points.</summary>
    public long TimerSpacing
    {
        get { return Config.m_StaminaPiece * 1000L; }
    }

    public bool isFullStamina
    {
        get { return stamina >= maxStamina; }
    }

    public bool isRecovering
    {
        get { return !isFullStamina; }
    }

    public bool staminaIsInfinite
    {
        get { return GameRecord.User.staminaIsInfinite == 1; }
    }

    /// <summary>Adds the points that have come back since staminaLastTime.</summary>
    public void Recover()
    {
        UserSetting user = GameRecord.User;
        long now = TSingleton<SystemTime>.Singleton.ServerTime;
        if (isFullStamina)
        {
            user.staminaLastTime = now;
            return;
        }
        long points = (now - user.staminaLastTime) / TimerSpacing;
        if (points <= 0)
            return;
        int gained = (int)Math.Min(points, maxStamina - stamina);
        user.staminaLastTime += gained * TimerSpacing;
        user.stamina = stamina + gained;
        GameRecord.Singleton.SaveUser(true);
    }
}
