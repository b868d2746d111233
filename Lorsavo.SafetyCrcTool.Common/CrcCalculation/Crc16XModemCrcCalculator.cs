/*
 * Computes a 16-bit CRC of a byte array with the XModem definition and returns the raw hash bytes
 * together with their reversed hex text.
 */
using Lorsavo.SafetyCrcTool.Common.Utils;
using Nito.HashAlgorithms;

namespace Lorsavo.SafetyCrcTool.Common.CrcCalculation
{
    public class Crc16XModemCrcCalculator : ICrcCalculator
    {
        public CrcResult Calculate(byte[] data)
        {
            var crc = new CRC16(CRC16.Definition.XModem);

            var hash = crc.ComputeHash(data);

            return new CrcResult(hash, hash.ToHexString());
        }
    }
}
