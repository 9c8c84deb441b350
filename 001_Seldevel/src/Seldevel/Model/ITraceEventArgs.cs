using System;

namespace Seldevel.Model
{
    public interface ITraceEventArgs
    {
        string CollectorID { get; }

        /// <summary>
        /// The start of the trace.
        /// </summary>
        DateTime TraceDate { get; }

        int[] RouteHosts { get; }

        bool TraceComplete { get; }
    }
}
