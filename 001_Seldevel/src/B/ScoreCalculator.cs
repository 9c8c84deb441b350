using System;
using System.Collections.Generic;
using System.Linq;
using c;
using CollectorHub;
using PingHistory;
using Seldevel.Model;

namespace B
{
    /// <summary>
    /// Scores a host's traces over the window of a quality definition: average latency and loss
    /// against the Fair and Poor thresholds.
    /// </summary>
    public class ScoreCalculator
    {
        // latency of each scored trace by start; a loss is kept as its sentinel
        private readonly List<KeyValuePair<DateTime, float>> window = new List<KeyValuePair<DateTime, float>>();

        private QualityDefPS definition;

        private DateTime ignoreUntil = DateTime.MinValue;

        /// <summary>
        /// The last trace scored; MinValue means none.
        /// </summary>
        public DateTime PrevTraceDate { get; set; }

        public DateTime GetPrevTraceDate() => PrevTraceDate;

        public void InitializeCalculator()
        {
            window.Clear();
            ignoreUntil = DateTime.MinValue;
        }

        public void SetQualityDefPS(QualityDefPS def)
        {
            definition = def;
            InitializeCalculator();
        }

        /// <summary>
        /// Scores the host's completed traces after PrevTraceDate up to timeStamp. A gap longer
        /// than the dropout size restarts the window, and traces within the ignore time after it
        /// are not scored.
        /// </summary>
        public void CalculateTraceScore(DateTime timeStamp, TraceTable traces, HostInfo host)
        {
            foreach (KeyValuePair<DateTime, TimeSlot> trace in traces)
            {
                if (trace.Key <= PrevTraceDate || trace.Key > timeStamp || !trace.Value.Complete)
                {
                    continue;
                }

                if (PrevTraceDate != DateTime.MinValue && (trace.Key - PrevTraceDate).TotalMilliseconds > definition.DropoutSizeMsec)
                {
                    window.Clear();
                    ignoreUntil = trace.Key.AddMilliseconds(definition.IgnoreTimeAfterNoDataMsec);
                }
                PrevTraceDate = trace.Key;

                if (trace.Key < ignoreUntil)
                {
                    continue;
                }

                foreach (var hop in trace.Value.Route.HopList)
                {
                    if (hop.Value.HostID == host.HostID && trace.Value.e().ContainsKey(hop.Key))
                    {
                        float latency = trace.Value.e()[hop.Key];
                        if (latency >= 0 || LatencySentinels.IsLoss(latency))
                        {
                            window.Add(new KeyValuePair<DateTime, float>(trace.Key, latency));
                        }
                        break;
                    }
                }
            }

            window.RemoveAll(s => (timeStamp - s.Key).TotalMilliseconds > definition.SampleSizeMsec);
        }

        public QualityCategoryPS GetQualityCategory()
        {
            if (window.Count == 0)
            {
                return QualityCategoryPS.None;
            }

            List<float> received = window.Select(s => s.Value).Where(v => v >= 0).ToList();
            double lossPercent = 100.0 * (window.Count - received.Count) / window.Count;
            double latency = received.Count > 0 ? received.Average() : 0;

            if (lossPercent >= definition.PoorLossPercent || latency >= definition.PoorLatencyMsec)
            {
                return QualityCategoryPS.Poor;
            }

            if (lossPercent >= definition.FairLossPercent || latency >= definition.FairLatencyMsec)
            {
                return QualityCategoryPS.Fair;
            }

            return QualityCategoryPS.Good;
        }
    }
}
