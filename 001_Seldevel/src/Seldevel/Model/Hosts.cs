using System.Collections.Generic;
using System.Linq;
using System.Net;
using c;
using CollectorHub;

namespace Seldevel.Model
{
    /// <summary>
    /// The hosts of one collector: its target and the hosts seen on its routes.
    /// </summary>
    public class Hosts
    {
        private readonly List<HostInfo> hosts = new List<HostInfo>();

        public HostInfo TargetHost { get; private set; }

        /// <summary>
        /// The host of a hop without an answer.
        /// </summary>
        public HostInfo EmptyHost { get; } = new HostInfo(0, string.Empty, IPAddress.None, (string)null);

        public void SetTargetHost(HostInfo h)
        {
            if (TargetHost != null)
            {
                TargetHost.IsTarget = false;
            }
            TargetHost = h;
            h.IsTarget = true;
        }

        /// <summary>
        /// Returns the host with this address, looking in candidates first, or adds a new one with the
        /// next free id.
        /// </summary>
        public HostInfo GetOrAddHost(HostCache cache, string name, IPAddress address, string label, List<HostInfo> candidates)
        {
            HostInfo host = candidates?.FirstOrDefault(h => h.A(address)) ?? hosts.FirstOrDefault(h => h.A(address));
            if (host == null)
            {
                host = new HostInfo(hosts.Count == 0 ? 1 : hosts.Max(h => h.HostID) + 1, name, address, label);
                hosts.Add(host);
            }
            return host;
        }

        public void AddHostWithKnownID(HostInfo h)
        {
            hosts.Add(h);
        }

        public HostInfo GetHostByHostID(int id)
        {
            return hosts.FirstOrDefault(h => h.HostID == id);
        }
    }
}
