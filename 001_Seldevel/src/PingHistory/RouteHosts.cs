using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CollectorHub;

namespace PingHistory
{
    /// <summary>
    /// The hosts of a route by hop number, in hop order. Each change makes a new map, so a reader
    /// outside the store's lock enumerates a consistent one.
    /// </summary>
    public class RouteHosts : IEnumerable<KeyValuePair<ushort, HostInfo>>
    {
        private ImmutableSortedDictionary<ushort, HostInfo> hosts = ImmutableSortedDictionary<ushort, HostInfo>.Empty;

        public RouteHosts()
        {
            IsRouteComplete = () => LastHost != null && LastHost.IsTarget;
        }

        /// <summary>
        /// The route ends at the target. By default the last host is the target host.
        /// </summary>
        public Func<bool> IsRouteComplete { get; set; }

        public ushort LastHopNumber => hosts.Count == 0 ? (ushort)0 : hosts.Keys.Last();

        public HostInfo LastHost => hosts.Count == 0 ? null : hosts.Values.Last();

        /// <summary>
        /// The number of hops whose host answered.
        /// </summary>
        public int ResponsiveHosts => hosts.Values.Count(Answered);

        public HostInfo this[ushort hop]
        {
            get { return hosts[hop]; }
            set { hosts = hosts.SetItem(hop, value); }
        }

        public bool HasHostAtHop(ushort hop)
        {
            return hosts.ContainsKey(hop);
        }

        public bool TryGetHost(ushort hop, out HostInfo host)
        {
            return hosts.TryGetValue(hop, out host);
        }

        public void Set(ushort hop, HostInfo host, bool flag)
        {
            hosts = hosts.SetItem(hop, host);
        }

        public void Remove(ushort hop)
        {
            hosts = hosts.Remove(hop);
        }

        /// <summary>
        /// Removes the host from every hop but this one.
        /// </summary>
        public void RemoveHostsNotAtHop(HostInfo host, ushort hop)
        {
            hosts = hosts.RemoveRange(hosts.Where(f => f.Key != hop && f.Value == host).Select(f => f.Key).ToList());
        }

        /// <summary>
        /// Drops the hops after this one.
        /// </summary>
        public void ShortenToHop(ushort hop)
        {
            hosts = hosts.RemoveRange(hosts.Keys.Where(f => f > hop).ToList());
        }

        /// <summary>
        /// An answering host found at several hops is kept only at the highest of them.
        /// </summary>
        public void FixDuplicateOrdering()
        {
            HashSet<HostInfo> seen = new HashSet<HostInfo>();
            foreach (ushort hop in hosts.Keys.Reverse().ToList())
            {
                if (Answered(hosts[hop]) && !seen.Add(hosts[hop]))
                {
                    hosts = hosts.Remove(hop);
                }
            }
        }

        public RouteHosts Copy()
        {
            RouteHosts copy = new RouteHosts();
            copy.hosts = hosts;
            return copy;
        }

        public int[] GetHostIDs()
        {
            return hosts.Values.Select(f => f.HostID).ToArray();
        }

        /// <summary>
        /// The same host instance at the same hops.
        /// </summary>
        public bool HasSameHosts(RouteHosts o)
        {
            return hosts.Count == o.hosts.Count && hosts.All(f => o.hosts.TryGetValue(f.Key, out HostInfo other) && other == f.Value);
        }

        /// <summary>
        /// The same as HasSameHosts over the answering hosts only.
        /// </summary>
        public bool HasSameResponsiveHosts(RouteHosts o)
        {
            return Responsive().SequenceEqual(o.Responsive());
        }

        /// <summary>
        /// Every hop that both routes have and where both hosts answered has the same address.
        /// </summary>
        public bool Matches(RouteHosts o)
        {
            foreach (KeyValuePair<ushort, HostInfo> hop in hosts)
            {
                if (o.hosts.TryGetValue(hop.Key, out HostInfo other) && Answered(hop.Value) && Answered(other) && !hop.Value.IPAddress.Equals(other.IPAddress))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both routes end at the target, and at different hops.
        /// </summary>
        public bool TargetHostPositioningDiffersWith(RouteHosts o)
        {
            return IsRouteComplete() && o.IsRouteComplete() && LastHopNumber != o.LastHopNumber;
        }

        public IEnumerator<KeyValuePair<ushort, HostInfo>> GetEnumerator()
        {
            return hosts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<KeyValuePair<ushort, HostInfo>> Responsive()
        {
            return hosts.Where(f => Answered(f.Value));
        }

        private static bool Answered(HostInfo host)
        {
            return global::A.AddressMatcher.a(host.IPAddress);
        }
    }
}
