using System;
using System.Net;

namespace A
{
    /// <summary>
    /// An address range in CIDR form, "a.b.c.d/n"; a bare address is that one address.
    /// </summary>
    public class IpMask
    {
        private readonly byte[] network;
        private readonly int prefixLength;

        private IpMask(byte[] network, int prefixLength)
        {
            this.network = network;
            this.prefixLength = prefixLength;
        }

        /// <summary>
        /// Throws FormatException on invalid text.
        /// </summary>
        public static IpMask Parse(string mask)
        {
            string[] parts = mask.Split('/');
            byte[] network = IPAddress.Parse(parts[0]).GetAddressBytes();
            int prefixLength = parts.Length == 2 ? int.Parse(parts[1]) : network.Length * 8;

            if (parts.Length > 2 || prefixLength < 0 || prefixLength > network.Length * 8)
            {
                throw new FormatException("Invalid IP mask: " + mask);
            }

            return new IpMask(network, prefixLength);
        }

        /// <summary>
        /// True when the address is inside the mask.
        /// </summary>
        public bool Equals(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            if (bytes.Length != network.Length)
            {
                return false;
            }

            for (int i = 0; i < prefixLength; i++)
            {
                int bit = 0x80 >> (i % 8);
                if ((bytes[i / 8] & bit) != (network[i / 8] & bit))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
