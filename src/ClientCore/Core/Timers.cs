/*
 * Counts down whole seconds on a game object with a repeating one-second TimerHeap timer. Each
 * tick lowers the count and reports it, and at zero the tick stops the timer and runs the finish
 * action. GetTimer reuses the object's component or adds one, and StartTimer first stops any
 * countdown already running.
 */
using System;
using SharpCore;
using UnityEngine;

namespace ClientCore
{
    /// <summary>A countdown in whole seconds on an object: each second it reports the seconds left, at 0 it finishes.</summary>
    public class TimerBehaviour : MonoBehaviour
    {
        private uint _timerId;
        private uint _left;
        private Action<uint> _onTick;
        private Action _onFinish;

        public void StartTimer(uint seconds, Action<uint> onTick, Action onFinish = null)
        {
            StopTimer();
            _left = seconds;
            _onTick = onTick;
            _onFinish = onFinish;
            _timerId = TimerHeap.AddTimer(1000, 1000, Tick);
        }

        private void Tick()
        {
            // A destroyed component compares equal to null in Unity, so a tick that arrives after
            // destruction only stops its timer.
            if (this == null)
            {
                StopTimer();
                return;
            }
            // The count is clamped so that a start at 0 finishes on the first tick instead of
            // wrapping around. Starting at 3 reports 2, 1 and 0, then finishes.
            _left = _left > 0 ? _left - 1 : 0;
            if (_onTick != null)
                _onTick(_left);
            if (_left == 0)
            {
                Action finish = _onFinish;
                StopTimer();
                if (finish != null)
                    finish();
            }
        }

        public void StopTimer()
        {
            // An id of 0 marks that no timer is running, so stopping twice does nothing more.
            if (_timerId != 0)
                TimerHeap.DelTimer(_timerId);
            _timerId = 0;
        }

        private void OnDestroy()
        {
            StopTimer();
        }
    }

    public static class TimerManagerEx
    {
        /// <summary>The object's countdown, added on first use.</summary>
        public static TimerBehaviour GetTimer(GameObject obj)
        {
            return obj.GetComponent<TimerBehaviour>() ?? obj.AddComponent<TimerBehaviour>();
        }
    }
}
