// Stand-in for the Facebook SDK (Facebook.Unity): a sign-in service that is not rebuilt. Nobody is
// signed in and a sign-in never succeeds (the callback gets a cancelled result, or an error before
// Init, which the game never calls); app events are printed with Debug.Log.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    /// <summary>The outcome of a sign-in.</summary>
    public interface ILoginResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public static class FB
    {
        static FB()
        {
            Host.ResetHooks += () => IsInitialized = false;
        }

        /// <summary>False: nobody is signed in to Facebook here.</summary>
        public static bool IsLoggedIn { get { return false; } }

        public static bool IsInitialized { get; private set; }

        /// <summary>Asks to sign in; the callback (called at once) always gets a result that did not sign in.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Before Init the result carries an error; after it, the sign-in reports cancelled (no account here).
            string error = IsInitialized ? null : "FB.Init() has not been called";
            Debug.Log("[Facebook] login (" + string.Join(", ", permissions ?? Enumerable.Empty<string>()) + "): "
                + (error ?? "cancelled, no Facebook account here"));
            if (callback != null) callback(new LoginResult(error));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string text = "[Facebook] event " + logEvent;
            if (valueToSum.HasValue) text += " " + valueToSum.Value.ToString(CultureInfo.InvariantCulture);
            if (parameters != null && parameters.Count > 0)
                text += " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}";
            Debug.Log(text);
        }

        sealed class LoginResult : ILoginResult
        {
            public LoginResult(string error) { Error = error; }

            public string Error { get; private set; }
            public bool Cancelled { get { return Error == null; } }
        }
    }
}
