// Stand-in for the engine's Debug log (UnityEngine): every message goes to stdout and to Application.logMessageReceived.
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
        public static bool isDebugBuild
        {
            get { return true; }
        }

        sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static bool developerConsoleVisible { get; set; }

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
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        public static void LogAssertion(object message) { Write(LogType.Assert, message); }

        public static void Assert(bool condition)
        {
            if (!condition)
                Write(LogType.Assert, "Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
                Write(LogType.Assert, message);
        }

        public static void Assert(bool condition, object message, Object context)
        {
            Assert(condition, message);
        }

        public static void AssertFormat(bool condition, string format, params object[] args)
        {
            if (!condition)
                Write(LogType.Assert, string.Format(format, args));
        }

        public static void Break()
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
        }
    }
}
