// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): the token and message events the
// game subscribes to. There is no device and no push service here, so nothing raises them;
// Host.Reset drops their subscribers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;
        static EventHandler<MessageReceivedEventArgs> messageReceived;

        static FirebaseMessaging()
        {
            Host.ResetHooks += () => { tokenReceived = null; messageReceived = null; };
        }

        /// <summary>Raised when the device gets its registration token (never here).</summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { tokenReceived += value; }
            remove { tokenReceived -= value; }
        }

        /// <summary>Raised when a push message arrives (never here).</summary>
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { messageReceived += value; }
            remove { messageReceived -= value; }
        }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }

        public string Token { get; private set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }

        public FirebaseMessage Message { get; private set; }
    }

    public sealed class FirebaseMessage
    {
        public FirebaseMessage() { Data = new Dictionary<string, string>(); }

        /// <summary>The message's key-value payload.</summary>
        public IDictionary<string, string> Data { get; private set; }
    }
}
