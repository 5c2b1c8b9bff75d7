// Stand-in for Firebase Analytics (Firebase.Analytics): there is no analytics service here; every
// event the game sends is printed with Debug.Log, e.g.
// "[Firebase] event level_end {level=3, score=120}".
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("[Firebase] event " + name);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (parameters == null || parameters.Length == 0) { LogEvent(name); return; }
            Debug.Log("[Firebase] event " + name + " {" + string.Join(", ", parameters.Select(p => p.ToString())) + "}");
        }
    }

    /// <summary>A named value sent with an event.</summary>
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }

        public override string ToString()
        {
            return name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
