// Stand-in for the game's time server: the server time is this device's clock.
using System;

namespace ClientCore
{
    /// <summary>
    /// The game's clock. There is no time server here: the server time is this device's clock, in
    /// milliseconds since 1970 (UTC).
    /// </summary>
    public class SystemTime : TSingleton<SystemTime>
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private SystemTime()
        {
        }

        public long ServerTime
        {
            get { return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds; }
        }

        /// <summary>The number of the local calendar day (days since 1970); it changes at local midnight.</summary>
        public int Day
        {
            get { return (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays; }
        }

        /// <summary>Seconds as "mm:ss" (minutes may pass 59).</summary>
        public static string GetTimeMinFormat(uint seconds)
        {
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        public static string GetTimeMinFormat(int seconds)
        {
            return GetTimeMinFormat((uint)Math.Max(seconds, 0));
        }
    }
}
