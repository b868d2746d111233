/*
 * Appends log lines to a daily text file under the user's local application data folder, in the
 * same semicolon format as the console logger. Each instance fixes its folder and file when it is
 * constructed. Every write then opens the file, appends one line and closes it again, so instances
 * with different contexts can share the same file.
 */
using System;
using System.IO;

namespace Lorsavo.SafetyCrcTool.Common.Logging
{
    public class FileAppendingLogger : ILogger
    {
        private readonly string _context;

        public DirectoryInfo LogFileDir { get; }
        public FileInfo LogFile { get; }

        private FileAppendingLogger(Type type) : this(type.Name)
        {
        }

        public FileAppendingLogger(string context = null)
        {
            _context = context;
            LogFileDir = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorsavo Electric AG", "Lorsavo.SafetyCrcTool"));
            if (!LogFileDir.Exists) LogFileDir.Create();
            // The date is read only once here, so an instance kept past midnight goes on writing
            // to the yyyyMMdd_log.txt file named for the day it was created.
            LogFile = new FileInfo(Path.Combine(LogFileDir.FullName, $"{DateTime.Now:yyyyMMdd}_log.txt"));
        }

        public void Fatal(string message, Exception e = null)
        {
            Write(Severity.Fatal, message, e);
        }

        public ILogger ForContext<T>()
        {
            // Builds a fresh logger, which again makes sure the folder exists and picks the file
            // for the current day.
            return new FileAppendingLogger(typeof(T));
        }

        public void Warning(string message, Exception e = null)
        {
            Write(Severity.Warning, message, e);
        }

        public void Error(string message, Exception e = null)
        {
            Write(Severity.Error, message, e);
        }

        public void Debug(string message, Exception e = null)
        {
            Write(Severity.Debug, message, e);
        }

        public void Info(string message, Exception e = null)
        {
            Write(Severity.Info, message, e);
        }

        private void Write(Severity severity, string message, Exception e = null)
        {
            var line = $"{DateTime.Now:HH:mm:ss:fff};{severity};{_context};{message}{(e != null ? $";{e}" : string.Empty)}";
            using (var writer = new StreamWriter(LogFile.FullName, true))
            {
                writer.WriteLine(line);
                writer.Close();
            }
        }
    }
}
