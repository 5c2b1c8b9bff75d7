// Stand-ins for the device and the game's server: there is no native plug-in, crash reporter or
// upload server here. NativeTools gives this process's start time; BugReportManager prints the
// exceptions it would report; PlayerWatcher prints the record it would upload.
using System;
using System.Diagnostics;
using ClientCore;

public class NativeTools : TSingleton<NativeTools>
{
    public void Init()
    {
    }

    /// <summary>When the app was started, in milliseconds since 1970.</summary>
    public long GetBootstarpTime()
    {
        return new DateTimeOffset(Process.GetCurrentProcess().StartTime).ToUnixTimeMilliseconds();
    }
}

public class BugReportManager : TSingleton<BugReportManager>
{
    public void Init()
    {
        UnityEngine.Application.logMessageReceived -= OnLog;
        UnityEngine.Application.logMessageReceived += OnLog;
    }

    private static void OnLog(string condition, string stackTrace, UnityEngine.LogType type)
    {
        if (type == UnityEngine.LogType.Exception)
            Console.WriteLine("[BugReport] " + condition.Split('\n')[0]);
    }
}

public class PlayerWatcher : TSingleton<PlayerWatcher>
{
    public void UploadData(UserSetting user)
    {
        UnityEngine.Debug.Log("[PlayerWatcher] upload record, level " + user.level + ", " + user.Format().Length + " bytes");
    }
}
