/*
 * Appends timestamped lines to a log, one file per day, in a Log folder under the application's
 * base directory. Error and Info only choose the level and pass everything on to Write.
 */
namespace OfficeOpt
{
    using System;
    using System.IO;

    /// <summary>
    /// 日志 - appends entries to Log/yyyy-MM-dd.log under the application's base directory.
    /// </summary>
    public static class Logger
    {
        private static readonly object Sync = new object();

        public static void Error(string application, string message, Exception ex)
        {
            // The exception's ToString output, including its stack trace, goes on a new line after
            // the message, so one entry can span several lines.
            Write("ERROR", application, message + Environment.NewLine + ex);
        }

        public static void Info(string application, string message)
        {
            Write("INFO", application, message);
        }

        private static void Write(string level, string application, string message)
        {
            // The time is read once so that the entry's stamp and the file's date always agree,
            // even when a call straddles midnight.
            DateTime now = DateTime.Now;
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string entry = $"{now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {application} {message}{Environment.NewLine}";
            // The lock stops threads in this process from appending at the same time;
            // CreateDirectory does nothing if the folder already exists.
            lock (Sync)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, now.ToString("yyyy-MM-dd") + ".log"), entry);
            }
        }
    }
}
