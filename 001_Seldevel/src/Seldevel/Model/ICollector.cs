using System;

namespace Seldevel.Model
{
    /// <summary>
    /// A collector as its alerts see it.
    /// </summary>
    public interface ICollector
    {
        /// <summary>
        /// Enters the lock of the collector's measurement store; disposing leaves it.
        /// </summary>
        IDisposable TracePacket(string label, DateTime time);

        PingHistory.TraceTable TraceDictionary { get; }

        PingHistory.RouteRegistry RouteCache { get; }

        DateTime PreviousSampleStartDate();

        void EnsureSampleRangeLoaded(DateTime start, DateTime end, int extra);

        PingHistory.TraceStatsResult GetTraceStatsByHostIDs(int[] hostIDs, DateTime start, DateTime end);

        void UpdateComment(Annotation a, CommentAction action);
    }
}
