using System;
using System.Collections.Generic;

namespace SharpCore
{
    /// <summary>
    /// Timers kept in order of their due time (game time, in milliseconds). Tick, once a frame,
    /// runs every timer that is due; a timer with an interval runs again after it.
    /// </summary>
    public static class TimerHeap
    {
        private class Timer
        {
            public uint id;
            public long due;
            public uint interval;
            public Action action;
        }

        private static readonly List<Timer> _timers = new List<Timer>();
        private static uint _nextId;

        private static long Now
        {
            get { return (long)(UnityEngine.Time.time * 1000); }
        }

        /// <summary>Runs action after delay milliseconds, then every interval milliseconds when interval is above 0.</summary>
        public static uint AddTimer(uint delay, uint interval, Action action)
        {
            var timer = new Timer { id = ++_nextId, due = Now + delay, interval = interval, action = action };
            Insert(timer);
            return timer.id;
        }

        public static void DelTimer(uint id)
        {
            _timers.RemoveAll(t => t.id == id);
        }

        private static void Insert(Timer timer)
        {
            int i = _timers.FindIndex(t => t.due > timer.due);
            _timers.Insert(i < 0 ? _timers.Count : i, timer);
        }

        public static void Tick()
        {
            long now = Now;
            while (_timers.Count > 0 && _timers[0].due <= now)
            {
                Timer timer = _timers[0];
                _timers.RemoveAt(0);
                if (timer.interval > 0)
                {
                    timer.due += timer.interval;
                    Insert(timer);
                }
                timer.action();
            }
        }
    }
}
