using System;
using System.IO;

namespace Alnotor
{
    /// <summary>
    /// The plug-in's log file. A line goes to the file while its type is within the log level
    /// ("All" writes every line, "Error" only errors, any other level none) and, unless it is
    /// FileOnly, also to the Android log when Initialize asked for that.
    /// </summary>
    public static class Log
    {
        public enum LogType
        {
            Info,
            Error,
            FileOnly,
        }

        private const string LOGCAT_TAG = "Alnotor";

        private static readonly object _lock = new object();
        private static string _fileName;
        private static string _level;
        private static bool _logCat;

        public static bool IsInitialized => _fileName != null;

        /// <summary>
        /// Opens the log file, creating it where it is missing; clear starts it empty.
        /// </summary>
        public static void Initialize(string fileName, bool clear, string logLevel, bool logCat)
        {
            lock (_lock)
            {
                using (new FileStream(fileName, clear ? FileMode.Create : FileMode.Append))
                {
                }
                _fileName = fileName;
                _level = logLevel;
                _logCat = logCat;
            }
        }

        public static void SetLogLevel(string logLevel)
        {
            lock (_lock)
            {
                _level = logLevel;
            }
        }

        public static void Write(string message)
        {
            Write(message, LogType.Info);
        }

        public static void Write(string message, Exception exception)
        {
            Write(message, exception, LogType.Error);
        }

        public static void Write(string message, Exception exception, LogType type)
        {
            Write(message + ": " + exception, type);
        }

        public static void Write(string message, LogType type)
        {
            lock (_lock)
            {
                if (!IsInitialized || !(_level == "All" || (_level == "Error" && type == LogType.Error)))
                {
                    return;
                }
                File.AppendAllText(_fileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + type + " " + message + Environment.NewLine);
                if (_logCat && type != LogType.FileOnly)
                {
                    LogCat(message, LOGCAT_TAG);
                }
            }
        }

        public static void LogCat(string message, string tag)
        {
            Android.Util.Log.Info(tag, message);
        }
    }
}
