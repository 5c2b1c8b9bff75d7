/*
 * Keeps handlers per message name in one dictionary shared by Subscribe, Publish and each
 * Subscription. Subscribe creates a name's list on first use and adds a type-checking wrapper,
 * Publish calls a name's wrappers in subscription order, and disposing a Subscription removes its
 * wrapper from its owner's list.
 */
using System;
using System.Collections.Generic;

namespace SharpCore.Messaging
{
    /// <summary>
    /// Named messages: Subscribe a handler to a name, Publish a value to every handler of that name.
    /// Disposing what Subscribe returns removes the handler.
    /// </summary>
    public class Messenger
    {
        private static readonly Messenger _default = new Messenger();

        private readonly Dictionary<string, List<Subscription>> _handlers = new Dictionary<string, List<Subscription>>();

        public static Messenger Default
        {
            get { return _default; }
        }

        public IDisposable Subscribe<T>(string name, Action<T> action)
        {
            List<Subscription> list;
            if (!_handlers.TryGetValue(name, out list))
            {
                list = new List<Subscription>();
                _handlers[name] = list;
            }
            // A non-null argument that is not a T is skipped, and null arrives as default(T): for
            // Subscribe<int>, Publish(name, "a") calls nothing and Publish(name, null) calls
            // action(0).
            var subscription = new Subscription(this, name, arg =>
            {
                if (arg == null || arg is T)
                    action(arg == null ? default(T) : (T)arg);
            });
            list.Add(subscription);
            return subscription;
        }

        public void Publish(string name, object arg)
        {
            List<Subscription> list;
            if (!_handlers.TryGetValue(name, out list))
                return;
            // Iterating a copy lets handlers subscribe or dispose during Publish without changing
            // the list being walked.
            foreach (Subscription s in list.ToArray())
                s.handler(arg);
        }

        private class Subscription : IDisposable
        {
            private readonly Messenger _owner;
            private readonly string _name;
            internal readonly Action<object> handler;

            public Subscription(Messenger owner, string name, Action<object> handler)
            {
                _owner = owner;
                _name = name;
                this.handler = handler;
            }

            public void Dispose()
            {
                List<Subscription> list;
                // Disposing twice does nothing more, and an emptied list stays in the dictionary.
                if (_owner._handlers.TryGetValue(_name, out list))
                    list.Remove(this);
            }
        }
    }
}
