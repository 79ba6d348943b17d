// STAND-IN for SimpleLogger.SimpleLog, an outside logging class that no registry serves.
// A small working logger: each call appends the time and the exception to SimpleLog.log in the
// running program's folder (AppDomain.CurrentDomain.BaseDirectory).
using System;
using System.IO;

namespace SimpleLogger
{
    public static class SimpleLog
    {
        public static string LogFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(SimpleLog).Assembly.Location), "SimpleLog.log"); }
        }

        /// <summary>
        /// Appends the exception's type and message, with its full text (inner exceptions and
        /// stack trace) when pblnFullText is true.
        /// </summary>
        public static void Log(Exception pexException, bool pblnFullText)
        {
            string lstrText = pblnFullText ? pexException.ToString() : pexException.GetType().FullName + ": " + pexException.Message;
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + lstrText + Environment.NewLine);
        }
    }
}
