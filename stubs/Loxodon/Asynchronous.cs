// Stand-in for the Loxodon Framework (Loxodon.Framework.Asynchronous): results of work that finishes
// later, with progress, completion callbacks, and a wait that a Unity coroutine can yield.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Loxodon.Framework.Asynchronous
{
    public interface IAsyncResult<TResult>
    {
        bool IsDone { get; }
        TResult Result { get; }
        Exception Exception { get; }

        /// <summary>Something a coroutine can yield: it finishes when the result is done.</summary>
        object WaitForDone();
    }

    public interface IProgressResult<TProgress, TResult> : IAsyncResult<TResult>
    {
        IProgressCallbackable<TProgress, TResult> Callbackable();
    }

    public interface IProgressCallbackable<TProgress, TResult>
    {
        /// <summary>Called on each progress update until the result is done.</summary>
        void OnProgressCallback(Action<TProgress> callback);

        /// <summary>Called once when the result is done (at once if it already is).</summary>
        void OnCallback(Action<IProgressResult<TProgress, TResult>> callback);
    }

    /// <summary>A yield instruction that keeps a coroutine waiting while the condition holds.</summary>
    public sealed class WaitForDoneInstruction : CustomYieldInstruction
    {
        readonly Func<bool> _isDone;
        public WaitForDoneInstruction(Func<bool> isDone) { _isDone = isDone; }
        public override bool keepWaiting { get { return !_isDone(); } }
    }

    public class ProgressResult<TProgress, TResult> : IProgressResult<TProgress, TResult>, IProgressCallbackable<TProgress, TResult>
    {
        readonly object _lock = new object();
        readonly List<Action<TProgress>> _progressCallbacks = new List<Action<TProgress>>();
        readonly List<Action<IProgressResult<TProgress, TResult>>> _callbacks = new List<Action<IProgressResult<TProgress, TResult>>>();
        bool _done;
        TResult _result;
        Exception _exception;

        public bool IsDone { get { lock (_lock) return _done; } }
        public TResult Result { get { lock (_lock) return _result; } }
        public Exception Exception { get { lock (_lock) return _exception; } }

        public object WaitForDone() { return new WaitForDoneInstruction(() => IsDone); }

        public IProgressCallbackable<TProgress, TResult> Callbackable() { return this; }

        public void OnProgressCallback(Action<TProgress> callback)
        {
            if (callback == null) return;
            lock (_lock)
            {
                if (_done) return;
                _progressCallbacks.Add(callback);
            }
        }

        public void OnCallback(Action<IProgressResult<TProgress, TResult>> callback)
        {
            if (callback == null) return;
            lock (_lock)
            {
                if (!_done)
                {
                    _callbacks.Add(callback);
                    return;
                }
            }
            Raise(callback);
        }

        /// <summary>Sets the progress and tells the progress callbacks (ignored once done).</summary>
        public void UpdateProgress(TProgress progress)
        {
            Action<TProgress>[] callbacks;
            lock (_lock)
            {
                if (_done) return;
                callbacks = _progressCallbacks.ToArray();
            }
            foreach (Action<TProgress> callback in callbacks)
            {
                try { callback(progress); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Completes with a result (ignored once done).</summary>
        public void SetResult(TResult result) { Complete(result, null); }

        /// <summary>Completes with an error (ignored once done).</summary>
        public void SetException(Exception exception)
        {
            Complete(default(TResult), exception ?? new Exception("unknown error"));
        }

        void Complete(TResult result, Exception exception)
        {
            Action<IProgressResult<TProgress, TResult>>[] callbacks;
            lock (_lock)
            {
                if (_done) return;
                _result = result;
                _exception = exception;
                _done = true;
                callbacks = _callbacks.ToArray();
                _callbacks.Clear();
                _progressCallbacks.Clear();
            }
            OnDone();
            foreach (Action<IProgressResult<TProgress, TResult>> callback in callbacks) Raise(callback);
        }

        /// <summary>Runs after the result is set and before the completion callbacks.</summary>
        protected virtual void OnDone() { }

        void Raise(Action<IProgressResult<TProgress, TResult>> callback)
        {
            try { callback(this); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
