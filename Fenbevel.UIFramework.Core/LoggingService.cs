/*
 * Appends timestamped INFO lines to a daily log file in a log folder beside the program, creating
 * the folder when it is missing.
 */
using System;
using System.IO;

namespace Fenbevel.UIFramework.Core
{
    /// <summary>
    /// Appends log lines to log\yyyyMMdd.log under the program's folder.
    /// </summary>
    public static class LoggingService
    {
        private static readonly object _Lock = new object();

        public static void Info(string message)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
            // The lock keeps concurrent callers in this process from interleaving their appends.
            lock (_Lock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " INFO " + message + Environment.NewLine);
            }
        }
    }
}
