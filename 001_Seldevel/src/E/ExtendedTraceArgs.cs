using System;
using Seldevel.Model;

namespace E
{
    /// <summary>
    /// The result at one hop of a trace, or, with TraceComplete, of the whole trace.
    /// </summary>
    public class ExtendedTraceArgs : ITraceEventArgs
    {
        private readonly int hostID;

        private int hop;

        private TimeSpan interval;

        private long traceNumber;

        private int[] routeHosts;

        /// <summary>
        /// The latency at the hop.
        /// </summary>
        public float YH;

        public ExtendedTraceArgs(string collectorID, int hostID, DateTime traceDate)
        {
            this.CollectorID = collectorID;
            this.hostID = hostID;
            this.TraceDate = traceDate;
        }

        public string CollectorID { get; }

        public DateTime TraceDate { get; }

        public bool TraceComplete { get; private set; }

        public int[] RouteHosts => this.D();

        public void a(int hop)
        {
            this.hop = hop;
        }

        public void A(TimeSpan interval)
        {
            this.interval = interval;
        }

        public void A(bool complete)
        {
            this.TraceComplete = complete;
        }

        public void A(float latency)
        {
            this.YH = latency;
        }

        public void A(long traceNumber)
        {
            this.traceNumber = traceNumber;
        }

        /// <summary>
        /// The host ids of the route in hop order, set only when the route changed.
        /// </summary>
        public void A(int[] hostIDs)
        {
            this.routeHosts = hostIDs;
        }

        public int[] D()
        {
            return this.routeHosts;
        }
    }
}
