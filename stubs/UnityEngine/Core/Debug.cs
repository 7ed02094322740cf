// Stand-in for UnityEngine's Debug and LogType: each log prints one line to standard output.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true here; Unity gives false in release players.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        /// <summary>
        /// Writes only to standard output, not to Unity's log or console.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarningFormat(format, args); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { LogErrorFormat(format, args); }
    }
}
