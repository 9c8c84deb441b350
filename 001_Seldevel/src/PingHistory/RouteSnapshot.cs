using System;
using System.Collections.Generic;
using CollectorHub;

namespace PingHistory
{
    /// <summary>
    /// A route: the host at each hop. Two routes are equal when they hold the same host instance at
    /// the same hops.
    /// </summary>
    public class RouteSnapshot
    {
        private RouteHosts hosts = new RouteHosts();

        public RouteSnapshot()
        {
        }

        /// <summary>
        /// hosts[i] is at hop i + 1.
        /// </summary>
        public RouteSnapshot(HostInfo[] hosts)
        {
            for (int i = 0; i < hosts.Length; i++)
            {
                this.hosts[(ushort)(i + 1)] = hosts[i];
            }
        }

        /// <summary>
        /// Given by the RouteRegistry that registers the route.
        /// </summary>
        public long Identity { get; internal set; }

        public IEnumerable<KeyValuePair<ushort, HostInfo>> HopList => C();

        public RouteHosts C() => hosts;

        public bool c() => hosts.IsRouteComplete();

        /// <summary>
        /// A copy with its own RouteHosts.
        /// </summary>
        public static RouteSnapshot A(RouteSnapshot source)
        {
            RouteSnapshot copy = new RouteSnapshot();
            copy.hosts = source.hosts.Copy();
            copy.Identity = source.Identity;
            return copy;
        }

        public override bool Equals(object obj)
        {
            RouteSnapshot other = obj as RouteSnapshot;
            return (object)other != null && hosts.HasSameHosts(other.hosts);
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            foreach (KeyValuePair<ushort, HostInfo> hop in hosts)
            {
                hash.Add(hop.Key);
                hash.Add(hop.Value);
            }
            return hash.ToHashCode();
        }

        public static bool operator ==(RouteSnapshot x, RouteSnapshot y)
        {
            return (object)x == null ? (object)y == null : x.Equals(y);
        }

        public static bool operator !=(RouteSnapshot x, RouteSnapshot y)
        {
            return !(x == y);
        }
    }
}
