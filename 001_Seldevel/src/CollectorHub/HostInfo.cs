using System.Collections.Generic;
using System.Net;

namespace CollectorHub
{
    /// <summary>
    /// One host of a route. Hosts are compared by reference.
    /// </summary>
    public class HostInfo
    {
        private readonly string name;

        private readonly string label;

        private readonly Dictionary<string, string> customValues;

        /// <summary>
        /// Set by Hosts.SetTargetHost: this host is the collector's target.
        /// </summary>
        internal bool IsTarget;

        public HostInfo(int hostId, string name, IPAddress address, Dictionary<string, string> customValues)
        {
            HostID = hostId;
            this.name = name;
            IPAddress = address;
            this.customValues = customValues;
        }

        public HostInfo(int hostId, string name, IPAddress address, string label)
        {
            HostID = hostId;
            this.name = name;
            IPAddress = address;
            this.label = label;
        }

        public HostInfo(string name, IPAddress address, string label) : this(0, name, address, label)
        {
        }

        public int HostID { get; set; }

        /// <summary>
        /// IPAddress.None means the hop did not answer.
        /// </summary>
        public IPAddress IPAddress { get; }

        public string PreferredName => string.IsNullOrEmpty(label) ? name : label;

        public bool A(IPAddress address)
        {
            return this.IPAddress.Equals(address);
        }
    }
}
