/*
 * Selects whether a parameter value's text is read as hexadecimal or decimal.
 */
namespace Lorsavo.SafetyCrcTool.Common.SafetyDevice
{
    public enum NumberFormat
    {
        Hex,
        Integer
    }
}
