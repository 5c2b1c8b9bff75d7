// Stand-in for the Loxodon Framework (Loxodon.Framework.Bundles): a download's progress. Nothing
// downloads here.
using System;

namespace Loxodon.Framework.Bundles
{
    public enum UNIT
    {
        BYTE = 0,
        KB = 1,
    }

    /// <summary>A download's progress: sizes in bytes, speed in bytes a second.</summary>
    public class Progress
    {
        public long TotalSize { get; set; }
        public long CompletedSize { get; set; }
        public float Speed { get; set; }

        public float GetTotalSize(UNIT unit) { return Convert(TotalSize, unit); }

        public float GetCompletedSize(UNIT unit) { return Convert(CompletedSize, unit); }

        public float GetSpeed(UNIT unit) { return Convert(Speed, unit); }

        static float Convert(double bytes, UNIT unit) { return (float)(bytes / Math.Pow(1024, (int)unit)); }
    }
}
