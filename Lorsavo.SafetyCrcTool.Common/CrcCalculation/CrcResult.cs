/*
 * Holds one CRC result both as the hash bytes and as hex text, exactly as the caller supplies
 * them.
 */
namespace Lorsavo.SafetyCrcTool.Common.CrcCalculation
{
    public class CrcResult
    {
        public CrcResult(byte[] bytes, string hexString)
        {
            Bytes = bytes;
            HexString = hexString;
        }

        public byte[] Bytes { get; }

        public string HexString { get; }
    }
}
