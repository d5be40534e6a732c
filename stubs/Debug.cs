// Stand-in for Unity's Debug, Application and LogType. Every log line is printed and raised through
// Application.logMessageReceived, which tests listen to.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// There is no Assert member here, so Warning, Log and Exception sit one lower than Unity's
    /// values, which are 2, 3 and 4.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Emit(Text(message), "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.Emit(Text(message), "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.Emit(Text(message), "", LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.Emit(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Fixed here; Unity takes the product name and version from the player settings.
        /// </summary>
        public static string productName => "drawline";
        public static string version => "1.0";

        internal static void Emit(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Log)
            {
                Console.Out.WriteLine(condition);
            }
            else
            {
                Console.Error.WriteLine(type + ": " + condition + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            }
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
