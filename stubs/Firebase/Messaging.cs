// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): the token and message events the
// game subscribes to. There is no device and no push service here, so nothing raises them and
// no subscriber is kept.
using System;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        /// <summary>Raised when the device gets its registration token (never here).</summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { }
            remove { }
        }

        /// <summary>Raised when a push message arrives (never here).</summary>
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { }
            remove { }
        }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
    }
}
