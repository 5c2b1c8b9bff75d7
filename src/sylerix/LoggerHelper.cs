using System;
using UnityEngine;

namespace sylerix.util
{
    /// <summary>Writes the game's own log lines through the engine's log.</summary>
    public static class LoggerHelper
    {
        public static void Info(string message, bool withStackTrace)
        {
            Debug.Log(withStackTrace ? message + Environment.NewLine + Environment.StackTrace : message);
        }
    }
}
