/*
 * Defines logging at five severities, each taking an optional exception, plus ForContext, which
 * returns a logger tagged for a given type.
 */
using System;

namespace Lorsavo.SafetyCrcTool.Common.Logging
{
    public interface ILogger
    {
        void Debug(string message, Exception e = null);

        void Info(string message, Exception e = null);

        void Warning(string message, Exception e = null);

        void Fatal(string message, Exception e = null);

        void Error(string message, Exception e = null);

        ILogger ForContext<T>();
    }
}
