// Stand-in for DamienG's Crc32 (DamienG.Security.Cryptography): the standard CRC-32 as a HashAlgorithm, computed by System.IO.Hashing.
using System;
using System.Buffers.Binary;
using System.Security.Cryptography;

namespace DamienG.Security.Cryptography
{
    public sealed class Crc32 : HashAlgorithm
    {
        readonly global::System.IO.Hashing.Crc32 crc = new global::System.IO.Hashing.Crc32();

        public Crc32()
        {
            HashSizeValue = 32;
        }

        public override void Initialize()
        {
            crc.Reset();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            crc.Append(new ReadOnlySpan<byte>(array, ibStart, cbSize));
        }

        // The 32-bit value is given most significant byte first, so its hex form reads as the usual CRC-32 text.
        protected override byte[] HashFinal()
        {
            byte[] hash = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(hash, crc.GetCurrentHashAsUInt32());
            crc.Reset();
            return hash;
        }
    }
}
