/*
 * Writes time-stamped lines to AppUpdate.log in the application's base directory through one
 * shared instance. CreateInstance creates that instance on first use under a lock, and Log takes
 * the same lock so that concurrent writes do not interleave.
 */
using System;
using System.IO;

namespace Configuration
{
    public class AppLog
    {
        private static AppLog instance = null;
        private static readonly object padlock = new object();

        string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppUpdate.log");

        private AppLog()
        {
        }

        public static AppLog CreateInstance()
        {
            lock (padlock)
            {
                if (instance == null)
                    instance = new AppLog();

                return instance;
            }
        }

        public void Log(string message)
        {
            lock (padlock)
            {
                // Each entry is one line: local time to the second, a space, then the message.
                File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
