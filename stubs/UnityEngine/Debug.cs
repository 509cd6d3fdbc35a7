// Stand-in for Unity's Debug: the log goes to the console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public static class Debug
    {
        static void Write(LogType _type, object _message)
        {
            string text = _message == null ? "Null" : _message.ToString();
            Console.WriteLine(_type == LogType.Log ? text : _type + ": " + text);
            Application.RaiseLog(text, _type);
        }

        public static void Log(object _message)
        {
            Write(LogType.Log, _message);
        }

        /// <summary>
        /// The context object is ignored here; Unity attaches it to the log entry so that the
        /// editor can select it.
        /// </summary>
        public static void Log(object _message, Object _context)
        {
            Write(LogType.Log, _message);
        }

        public static void LogFormat(string _format, params object[] _args)
        {
            Write(LogType.Log, string.Format(_format, _args));
        }

        public static void LogWarning(object _message)
        {
            Write(LogType.Warning, _message);
        }

        public static void LogWarning(object _message, Object _context)
        {
            Write(LogType.Warning, _message);
        }

        public static void LogError(object _message)
        {
            Write(LogType.Error, _message);
        }

        public static void LogError(object _message, Object _context)
        {
            Write(LogType.Error, _message);
        }

        public static void LogException(Exception _exception)
        {
            Write(LogType.Exception, _exception);
        }

        public static void Assert(bool _condition)
        {
            if (!_condition)
            {
                Write(LogType.Assert, "Assertion failed");
            }
        }

        public static void Assert(bool _condition, object _message)
        {
            if (!_condition)
            {
                Write(LogType.Assert, _message);
            }
        }

        /// <summary>
        /// Does nothing here; in Unity it pauses the editor.
        /// </summary>
        public static void Break()
        {
        }
    }
}
