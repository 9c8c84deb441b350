using System.Linq;

namespace Seldevel.Model
{
    /// <summary>
    /// A quality definition: the scoring windows and the latency and loss thresholds of the Fair
    /// and Poor categories.
    /// </summary>
    public class QualityDefPS
    {
        /// <summary>
        /// The shipped definitions, by Id.
        /// </summary>
        public static readonly QualityDefPS[] Definitions =
        {
            new QualityDefPS
            {
                Id = 0,
                SampleSizeMsec = 60000,
                DropoutSizeMsec = 30000,
                IgnoreTimeAfterNoDataMsec = 10000,
                FairLatencyMsec = 150,
                PoorLatencyMsec = 300,
                FairLossPercent = 1,
                PoorLossPercent = 5
            }
        };

        public int Id { get; set; }

        /// <summary>
        /// Length of the scored window.
        /// </summary>
        public long SampleSizeMsec { get; set; }

        /// <summary>
        /// A longer gap between traces restarts the score.
        /// </summary>
        public long DropoutSizeMsec { get; set; }

        /// <summary>
        /// Traces this soon after such a gap are not scored.
        /// </summary>
        public long IgnoreTimeAfterNoDataMsec { get; set; }

        public double FairLatencyMsec { get; set; }

        public double PoorLatencyMsec { get; set; }

        public double FairLossPercent { get; set; }

        public double PoorLossPercent { get; set; }

        /// <summary>
        /// The shipped definition with this id, or null.
        /// </summary>
        public static QualityDefPS Find(int id) => Definitions.FirstOrDefault(d => d.Id == id);
    }
}
