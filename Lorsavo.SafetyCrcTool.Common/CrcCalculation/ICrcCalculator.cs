/*
 * Defines a single operation that turns a byte array into a CRC result.
 */
namespace Lorsavo.SafetyCrcTool.Common.CrcCalculation
{
    public interface ICrcCalculator
    {
        CrcResult Calculate(byte[] data);
    }
}
