/*
 * Parses parameter value text into a long, either in a given number format or by detecting a 0x
 * prefix.
 */
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using System.Globalization;

namespace Lorsavo.SafetyCrcTool.Common.Utils
{
    public static class ValueParser
    {
        public static bool TryParse(string text, NumberFormat format, out long value)
        {
            if (format == NumberFormat.Hex)
            {
                // Only a lowercase 0x prefix is removed; FF and 0xFF both give 255, while 0XFF
                // fails.
                if (text.StartsWith("0x")) text = text.Substring(2);
                return long.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }

            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static bool TryParse(string text, out long value)
        {
            // The prefix alone decides the base: 0x1A gives 26, while 1A fails as decimal.
            if (text.StartsWith("0x"))
            {
                text = text.Substring(2);
                return long.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }

            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
    }
}
