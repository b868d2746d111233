/*
 * Checks that both loggers write one semicolon-separated line of time, severity, context class
 * name, message and exception text, by capturing the console or reading the day's file.
 */
using System;
using System.IO;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.Logging;
using Xunit;

namespace Lorsavo.SafetyCrcTool.Tests
{
    public class LoggerTests
    {
        /// <summary>
        /// The time field has a colon before its three millisecond digits; the exception field
        /// starts as Exception.ToString() does, with the type name and then the message.
        /// </summary>
        private static void AssertLayout(string line, string severity, string message)
        {
            var fields = line.Split(';');
            Assert.Matches(@"^\d\d:\d\d:\d\d:\d{3}$", fields[0]);
            Assert.Equal(severity, fields[1]);
            Assert.Equal(nameof(LoggerTests), fields[2]);
            Assert.Equal(message, fields[3]);
            Assert.StartsWith("System.InvalidOperationException: boom", fields[4]);
        }

        [Fact]
        public void ConsoleLoggerWritesSemicolonLineWithContext()
        {
            var output = new StringWriter();
            var original = Console.Out;
            Console.SetOut(output);
            try
            {
                new ConsoleLogger().ForContext<LoggerTests>().Error("console message", new InvalidOperationException("boom"));
            }
            finally
            {
                // Restored in finally so that a failing Error call cannot leave later tests
                // writing into this StringWriter.
                Console.SetOut(original);
            }

            AssertLayout(output.ToString().TrimEnd(), "Error", "console message");
        }

        [Fact]
        public void FileAppendingLoggerAppendsToTheDaysFile()
        {
            var logger = (FileAppendingLogger)new FileAppendingLogger().ForContext<LoggerTests>();
            // The GUID makes the line unique, since the day's file keeps lines from earlier runs
            // and tests.
            var message = "file message " + Guid.NewGuid();

            logger.Warning(message, new InvalidOperationException("boom"));

            Assert.Equal($"{DateTime.Now:yyyyMMdd}_log.txt", logger.LogFile.Name);
            Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), logger.LogFile.FullName);
            var line = File.ReadAllLines(logger.LogFile.FullName).Last(x => x.Contains(message));
            AssertLayout(line, "Warning", message);
        }
    }
}
