/*
 * Pins the CRC calculator's byte order and the number parser's format rules with fixed inputs and
 * expected outputs.
 */
using System.Text;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using Lorsavo.SafetyCrcTool.Common.Utils;
using Xunit;

namespace Lorsavo.SafetyCrcTool.Tests
{
    public class CrcAndParsingTests
    {
        [Fact]
        public void XModemCrcGivesCheckValueLowByteFirstAndHexTextHighByteFirst()
        {
            var calculator = new Crc16XModemCrcCalculator();

            // "123456789" is the standard check input; CRC-16/XMODEM gives 0x31C3, kept low byte
            // first in Bytes but written high byte first in HexString.
            var check = calculator.Calculate(Encoding.ASCII.GetBytes("123456789"));
            Assert.Equal("31C3", check.HexString);
            Assert.Equal(new byte[] { 0xC3, 0x31 }, check.Bytes);

            // A single set bit shifted out of the top leaves exactly the polynomial 0x1021.
            var single = calculator.Calculate(new byte[] { 0x01 });
            // From 0 the byte becomes 0x0100; seven shifts move the bit to 0x8000, and the eighth
            // shifts it out, leaving 0x1021.
            Assert.Equal("1021", single.HexString);
            Assert.Equal(new byte[] { 0x21, 0x10 }, single.Bytes);
        }

        [Theory]
        [InlineData("0x1A", NumberFormat.Hex, true, 26)]
        [InlineData("1a", NumberFormat.Hex, true, 26)]
        [InlineData("-12", NumberFormat.Integer, true, -12)]
        [InlineData("", NumberFormat.Hex, false, 0)]
        [InlineData("", NumberFormat.Integer, false, 0)]
        [InlineData("1A", NumberFormat.Integer, false, 0)]
        public void ValueParserParsesInTheGivenFormat(string text, NumberFormat format, bool ok, long expected)
        {
            // Hex accepts an optional 0x and either case; a failed parse must still set the out
            // value to 0.
            Assert.Equal(ok, ValueParser.TryParse(text, format, out var value));
            Assert.Equal(expected, value);
        }

        [Fact]
        public void ValueParserWithoutFormatTakesHexOnlyAfter0x()
        {
            Assert.True(ValueParser.TryParse("0x10", out var hex));
            Assert.Equal(16, hex);
            Assert.True(ValueParser.TryParse("10", out var integer));
            Assert.Equal(10, integer);
            // "1A" fails because, without 0x, the text is read as decimal.
            Assert.False(ValueParser.TryParse("1A", out _));
        }
    }
}
