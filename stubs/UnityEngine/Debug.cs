// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Debug: log calls are recorded, never printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Log, Warning, Error, Exception }

    public class LogEntry
    {
        public LogType type;
        public string message;

        public LogEntry(LogType type, string message)
        {
            this.type = type;
            this.message = message;
        }
    }

    public static class Debug
    {
        public static List<LogEntry> Logged = new List<LogEntry>();

        public static List<LogEntry> TakeLogged()
        {
            var taken = new List<LogEntry>(Logged);
            Logged.Clear();
            return taken;
        }

        private static void Add(LogType type, string message)
        {
            Logged.Add(new LogEntry(type, message));
        }

        private static string Str(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Add(LogType.Log, Str(message)); }
        public static void LogFormat(string format, params object[] args) { Add(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Add(LogType.Warning, Str(message)); }
        public static void LogWarningFormat(string format, params object[] args) { Add(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Add(LogType.Error, Str(message)); }
        public static void LogErrorFormat(string format, params object[] args) { Add(LogType.Error, string.Format(format, args)); }
        /// <summary>
        /// Unity's Debug.Break pauses the editor, but this stub only records a warning with the
        /// text Debug.Break.
        /// </summary>
        public static void Break() { Add(LogType.Warning, "Debug.Break"); }

        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                Add(LogType.Exception, "Null exception");
                return;
            }
            string text = exception.GetType().Name + ": " + exception.Message;
            string trace = exception.StackTrace;
            if (!string.IsNullOrEmpty(trace))
            {
                // Only the first five stack-trace lines are kept, so a twelve-line trace logs
                // five, whereas Unity logs the whole trace.
                string[] lines = trace.Split('\n');
                int n = Math.Min(lines.Length, 5);
                for (int i = 0; i < n; i++)
                {
                    text += "\n" + lines[i].TrimEnd('\r');
                }
            }
            Add(LogType.Exception, text);
        }
    }
}
