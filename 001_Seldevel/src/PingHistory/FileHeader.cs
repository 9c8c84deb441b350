/*
 * Parses a header from a BinaryReader in a fixed order: decimal version, boolean compression flag,
 * then two length-prefixed strings returned as targetIp and targetName; B and b return the stored
 * values.
 */
using System.IO;

namespace PingHistory
{
    public class FileHeader
    {
        private decimal m_Version;
        private bool m_Compressed;

        public static FileHeader A(BinaryReader r, out string targetIp, out string targetName)
        {
            FileHeader header = new FileHeader();
            header.m_Version = r.ReadDecimal();
            header.m_Compressed = r.ReadBoolean();
            targetIp = r.ReadString();
            targetName = r.ReadString();
            return header;
        }

        public decimal B()
        {
            return this.m_Version;
        }

        public bool b()
        {
            return this.m_Compressed;
        }
    }
}
