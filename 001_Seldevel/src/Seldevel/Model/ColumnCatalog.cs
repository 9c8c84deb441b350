using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PingHistory;

namespace Seldevel.Model
{
    /// <summary>
    /// The shipped columns. "MOS" estimates the mean opinion score (1 to 4.4) from latency, jitter
    /// and loss with the simplified E-model.
    /// </summary>
    public static class ColumnCatalog
    {
        private const string MosScript = @"
function calculate(ctx) {
    var effectiveLatency = AvgLatency + Jitter * 2 + 10;
    var r = effectiveLatency < 160 ? 93.2 - effectiveLatency / 40 : 93.2 - (effectiveLatency - 120) / 10;
    r = Math.max(0, r - PacketLoss * 2.5);
    return 1 + 0.035 * r + 0.000007 * r * (r - 60) * (100 - r);
}";

        public static IEnumerable<ColumnDef> Columns { get; } = new List<ColumnDef>
        {
            new ScriptColumnDef("MOS", new JObject
            {
                ["Script"] = MosScript,
                ["StatsNeeded"] = new JArray(TraceStatsResult.AvgLatency, TraceStatsResult.Jitter, TraceStatsResult.PacketLoss)
            })
        };
    }
}
