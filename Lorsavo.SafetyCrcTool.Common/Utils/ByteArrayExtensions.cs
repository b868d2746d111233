/*
 * Formats bytes as uppercase hex in reverse order, so { 0x12, 0xAB } gives AB12.
 */
using System.Linq;

namespace Lorsavo.SafetyCrcTool.Common.Utils
{
    public static class ByteArrayExtensions
    {
        public static string ToHexString(this byte[] bytes)
        {
            return string.Concat(bytes.Reverse().Select(x => x.ToString("X2")));
        }
    }
}
