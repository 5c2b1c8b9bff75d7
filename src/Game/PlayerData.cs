using ClientCore;

/// <summary>The player's record under the name the map and sound scripts use: the same record as GameRecord.User.</summary>
public static class PlayerData
{
    public static UserSetting instance
    {
        get { return GameRecord.User; }
    }
}
