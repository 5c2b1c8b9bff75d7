// Stand-in for the Loxodon Framework (Loxodon.Framework.Utilities): the frame steps that the other
// Loxodon stand-ins use (bundle and scene loading over frames); the game names the namespace.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Loxodon.Framework.Utilities
{
    /// <summary>Steps run once a frame at Host.Tick until they return true; Host.Reset drops them.</summary>
    public static class FrameLoop
    {
        static readonly object Lock = new object();
        static readonly List<Func<bool>> Steps = new List<Func<bool>>();

        static FrameLoop()
        {
            Host.ResetHooks += () => { lock (Lock) Steps.Clear(); };
        }

        /// <summary>Adds a step; it first runs at the next Host.Tick (never inside this call).</summary>
        public static void Add(Func<bool> step)
        {
            lock (Lock)
            {
                Steps.Add(step);
                Host.Tick -= Run;
                Host.Tick += Run;
            }
        }

        static void Run()
        {
            Func<bool>[] snapshot;
            lock (Lock) snapshot = Steps.ToArray();
            foreach (Func<bool> step in snapshot)
            {
                bool finished;
                try { finished = step(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                }
                if (finished) lock (Lock) Steps.Remove(step);
            }
            lock (Lock) if (Steps.Count == 0) Host.Tick -= Run;
        }
    }
}
