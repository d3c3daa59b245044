// Stand-in for the engine's Debug log (UnityEngine): every message goes to stdout and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger unityLogger { get; } = new Logger();

        static void Write(LogType type, object message)
        {
            if (!unityLogger.logEnabled)
                return;
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
            Application.RaiseLog(text, type == LogType.Exception ? (message as Exception)?.StackTrace ?? "" : "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        /// <summary>
        /// This stub draws nothing, whereas Unity shows the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
        }
    }
}
