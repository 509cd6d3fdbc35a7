// Stand-in for Unity's Application: data folders, the log callback and quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string _condition, string _stackTrace, LogType _type);

        public static event LogCallback logMessageReceived;

        static string s_PersistentDataPath = Path.GetFullPath("userdata");

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            set
            {
                // Unity's persistentDataPath is read-only; this stub lets it be set and then calls
                // PlayerPrefs.Reload.
                s_PersistentDataPath = Path.GetFullPath(value);
                PlayerPrefs.Reload();
            }
        }

        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }
        public static bool isPlaying { get { return true; } }

        internal static void RaiseLog(string _text, LogType _type)
        {
            logMessageReceived?.Invoke(_text, Environment.StackTrace, _type);
        }

    }
}
