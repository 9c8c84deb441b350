/*
 * Carries a completed batch trace's collector id, date, route-host flag and latency to its
 * consumers; the A overloads pick the property to set by argument type.
 */
using System;
using Seldevel.Model;

namespace E
{
    public class BatchTraceCompleteArgs : IBatchTraceCompleteArgs
    {
        public string CollectorID { get; private set; }

        public DateTime TraceDate { get; private set; }

        public bool HasRouteHosts { get; private set; }

        public float? Latency { get; private set; }

        public void A(string collectorID)
        {
            this.CollectorID = collectorID;
        }

        public void A(DateTime traceDate)
        {
            this.TraceDate = traceDate;
        }

        public void A(bool hasRouteHosts)
        {
            this.HasRouteHosts = hasRouteHosts;
        }

        /// <summary>
        /// Takes null, leaving Latency without a value.
        /// </summary>
        public void a(float? yh)
        {
            this.Latency = yh;
        }
    }
}
