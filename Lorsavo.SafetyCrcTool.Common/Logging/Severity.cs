/*
 * Ranks log levels from Debug, the lowest, to Fatal, the highest.
 */
namespace Lorsavo.SafetyCrcTool.Common.Logging
{
    public enum Severity
    {
        Debug = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
        Fatal = 4
    }
}
