/*
 * Gathers, per requested host id, the readings at that host's hops in complete traces whose key
 * lies between start and end, then builds one Row per host with samples, its four values in Defs
 * order. A host with no kept reading gets no row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using c;

namespace PingHistory
{
    /// <summary>
    /// Per-host statistics of the completed traces that started between start and end.
    /// </summary>
    public class TraceStatsResult
    {
        public const string PacketCount = "PacketCount";
        public const string PacketLoss = "PacketLoss";
        public const string AvgLatency = "AvgLatency";
        public const string Jitter = "Jitter";

        /// <summary>
        /// PacketLoss is a percentage; AvgLatency and Jitter (the mean change between successive
        /// latencies) are milliseconds.
        /// </summary>
        public static readonly StatDefList Defs = new StatDefList(PacketCount, PacketLoss, AvgLatency, Jitter);

        public TraceStatsResult(TraceTable traces, int[] hostIDs, DateTime start, DateTime end)
        {
            var samples = new Dictionary<int, List<float>>();

            foreach (KeyValuePair<DateTime, TimeSlot> trace in traces)
            {
                // Both bounds are inclusive; incomplete traces are skipped whatever their time.
                if (trace.Key < start || trace.Key > end || !trace.Value.Complete)
                {
                    continue;
                }

                cA latencies = trace.Value.e();
                foreach (var hop in trace.Value.Route.HopList)
                {
                    // A host at several hops of one route adds a sample for each hop.
                    if (!hostIDs.Contains(hop.Value.HostID) || !latencies.ContainsKey(hop.Key))
                    {
                        continue;
                    }

                    float latency = latencies[hop.Key];
                    // Only measured values count: a latency or a loss.
                    if (latency >= 0 || LatencySentinels.IsLoss(latency))
                    {
                        if (!samples.TryGetValue(hop.Value.HostID, out List<float> list))
                        {
                            samples[hop.Value.HostID] = list = new List<float>();
                        }
                        list.Add(latency);
                    }
                }
            }

            Stats = samples.Select(s => new Row(s.Key, s.Value)).ToList();
        }

        public IEnumerable<IRouteHostStat> Stats { get; }

        private class Row : IRouteHostStat
        {
            private readonly double[] values;

            public Row(int hostID, List<float> samples)
            {
                HostID = hostID;
                // received keeps the non-negative samples; every other kept sample counts as lost.
                List<float> received = samples.Where(s => s >= 0).ToList();
                double jitter = 0;
                for (int i = 1; i < received.Count; i++)
                {
                    // Each step is divided by the step count, so the sum is the mean: 10, 14, 12
                    // gives (4 + 2) / 2 = 3; fewer than two received samples leave 0.
                    jitter += Math.Abs(received[i] - received[i - 1]) / (received.Count - 1);
                }

                // Order must match Defs. With 4 samples and 1 lost, loss is 100 * 1 / 4 = 25;
                // samples.Count is at least 1, as a list exists only once a reading is added.
                values = new double[]
                {
                    samples.Count,
                    100.0 * (samples.Count - received.Count) / samples.Count,
                    received.Count > 0 ? received.Average() : 0,
                    jitter
                };
            }

            public StatDefList StatDefs => Defs;

            public double this[StatDef def] => values[def.Index];

            public int HostID { get; }
        }
    }
}
