using System;

namespace Seldevel.Model
{
    /// <summary>
    /// A condensed completed trace, delivered to batch subscribers.
    /// </summary>
    public interface IBatchTraceCompleteArgs
    {
        string CollectorID { get; }

        DateTime TraceDate { get; }

        bool HasRouteHosts { get; }

        float? Latency { get; }
    }
}
