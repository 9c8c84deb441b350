using System.Collections.Generic;
using System.Linq;
using PingHistory;

namespace c
{
    /// <summary>
    /// Hop number to latency in ms, or a LatencySentinels value, in hop order.
    /// </summary>
    public class cA : SortedDictionary<ushort, float>
    {
        /// <summary>
        /// A hop without a value reads as KO (not measured).
        /// </summary>
        public new float this[ushort hop]
        {
            get
            {
                float latency;
                return TryGetValue(hop, out latency) ? latency : LatencySentinels.KO;
            }
            set { base[hop] = value; }
        }

        public void A(ushort hop, float latency)
        {
            base[hop] = latency;
        }

        /// <summary>
        /// Drops the hops that the route no longer has.
        /// </summary>
        public void a(RouteHosts hosts)
        {
            foreach (ushort hop in Keys.ToList())
            {
                if (!hosts.HasHostAtHop(hop))
                {
                    Remove(hop);
                }
            }
        }
    }
}
