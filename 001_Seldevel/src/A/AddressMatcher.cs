using System.Net;

namespace A
{
    public static class AddressMatcher
    {
        public static bool Equals(IPAddress x, IPAddress y)
        {
            return x == null ? y == null : x.Equals(y);
        }

        public static bool A(IPAddress x, IPAddress y) => Equals(x, y);

        /// <summary>
        /// A real answering address: not null, None or Any.
        /// </summary>
        public static bool a(IPAddress address)
        {
            return address != null && !address.Equals(IPAddress.None) && !address.Equals(IPAddress.Any);
        }
    }
}
