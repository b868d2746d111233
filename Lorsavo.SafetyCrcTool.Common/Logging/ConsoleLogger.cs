/*
 * Writes log lines to standard output, one line per call, each tagged with a context that
 * ForContext sets to a type's short name.
 */
using System;

namespace Lorsavo.SafetyCrcTool.Common.Logging
{
    public class ConsoleLogger : ILogger
    {
        private readonly string _context;

        private ConsoleLogger(Type type) : this(type.Name)
        {
        }

        public ConsoleLogger(string context = null)
        {
            _context = context;
        }

        public void Fatal(string message, Exception e = null)
        {
            Write(Severity.Fatal, message, e);
        }

        public ILogger ForContext<T>()
        {
            return new ConsoleLogger(typeof(T));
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
            // Fields are separated by semicolons: the time with milliseconds, the severity name,
            // the context (empty when null), the message, and the exception text only when one is
            // given, e.g. 14:03:07:250;Warning;Parser;bad value.
            Console.WriteLine($"{DateTime.Now:HH:mm:ss:fff};{severity};{_context};{message}{(e != null ? $";{e}" : string.Empty)}");
        }
    }
}
