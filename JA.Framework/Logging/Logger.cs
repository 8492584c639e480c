/*
 * Appends error and debug entries to a text file. LoggerFactory builds a FileLogger for the given
 * type, and each entry becomes one formatted append made under a lock.
 */
using System;
using System.Configuration;
using System.IO;

namespace JA.Framework.Logging
{
    public interface ILogger
    {
        void logError(string message);
        void logError(string message, Exception ex);
        void logDebug(string message);
    }

    public static class LoggerFactory
    {
        /// <summary>A logger that writes to the file named by the LogFile setting.</summary>
        public static ILogger getInstance(Type type)
        {
            // Without a LogFile setting the log goes to JA.Framework.log, a relative path resolved
            // against the process's current directory.
            return new FileLogger(type, ConfigurationManager.AppSettings["LogFile"] ?? "JA.Framework.log");
        }
    }

    /// <summary>Appends one line per entry: time, level, logging type, message; an exception adds its message and stack.</summary>
    internal class FileLogger : ILogger
    {
        /// <summary>
        /// Static, so writes from every FileLogger in the process take turns, whatever their path.
        /// </summary>
        private static readonly object _lock = new object();
        private readonly Type _type;
        private readonly string _path;

        public FileLogger(Type type, string path)
        {
            _type = type;
            _path = path;
        }

        public void logError(string message)
        {
            Write("ERROR", message);
        }

        public void logError(string message, Exception ex)
        {
            Write("ERROR", message + Environment.NewLine + ex.GetType().FullName + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
        }

        public void logDebug(string message)
        {
            Write("DEBUG", message);
        }

        private void Write(string level, string message)
        {
            // Each append opens and closes the file; an exception entry's type, message and stack
            // follow the local-time stamp on extra lines of their own.
            lock (_lock)
                File.AppendAllText(_path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} - {3}{4}",
                    DateTime.Now, level, _type.FullName, message, Environment.NewLine));
        }
    }
}
