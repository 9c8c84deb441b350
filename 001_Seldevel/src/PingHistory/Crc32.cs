/*
 * Computes the standard reflected CRC-32 of a byte array bit by bit, without a lookup table; an
 * empty array gives 0.
 */
namespace PingHistory
{
    public static class Crc32
    {
        public static uint a(byte[] data)
        {
            uint crc = 0xFFFFFFFFU;
            foreach (byte value in data)
            {
                crc ^= value;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1U) != 0 ? (crc >> 1) ^ 0xEDB88320U : crc >> 1;
                }
            }
            return crc ^ 0xFFFFFFFFU;
        }
    }
}
