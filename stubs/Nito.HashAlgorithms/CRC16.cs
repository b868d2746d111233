// Stand-in for the Nito.HashAlgorithms package, which this build cannot get: only the CRC-16 that
// Crc16XModemCrcCalculator calls, computed bit by bit (MSB first, no reflection, no final XOR).
using System.Security.Cryptography;

namespace Nito.HashAlgorithms
{
    public sealed class CRC16 : HashAlgorithm
    {
        private readonly Definition _definition;
        private ushort _crc;

        public CRC16(Definition definition)
        {
            _definition = definition;
            HashSizeValue = 16;
            Initialize();
        }

        public override void Initialize()
        {
            _crc = _definition.Initializer;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (var i = ibStart; i < ibStart + cbSize; i++)
            {
                _crc ^= (ushort)(array[i] << 8);
                for (var bit = 0; bit < 8; bit++)
                {
                    _crc = (_crc & 0x8000) != 0 ? (ushort)((_crc << 1) ^ _definition.Polynomial) : (ushort)(_crc << 1);
                }
            }
        }

        /// <summary>
        /// The 16-bit result, low byte first.
        /// </summary>
        protected override byte[] HashFinal()
        {
            return new[] { (byte)_crc, (byte)(_crc >> 8) };
        }

        public sealed class Definition
        {
            public static Definition XModem => new Definition { Polynomial = 0x1021, Initializer = 0 };

            public ushort Polynomial { get; set; }

            public ushort Initializer { get; set; }
        }
    }
}
