using System;
using Seldevel.PacketGenerator;

namespace Seldevel.Controller
{
    /// <summary>
    /// How a collector sends its probes: one ICMP echo per hop.
    /// </summary>
    public class CollectorSettings
    {
        private readonly string name;

        private bool finalHopOnly;

        public CollectorSettings(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Zero means the timer skew is used instead.
        /// </summary>
        public TimeSpan InterHopDelay { get; set; } = TimeSpan.Zero;

        public int PingTypeID { get; set; }

        public int PacketSize { get; set; } = 56;

        /// <summary>
        /// Milliseconds to wait for each reply.
        /// </summary>
        public int Timeout { get; set; } = 3000;

        public byte TosDSCPHeaderByte { get; set; }

        public bool AllowPacketFragmentation { get; set; } = true;

        public string NetworkInterface { get; set; }

        public GeneratorSettings PacketGenSettings { get; set; }

        public byte[] GetCargoValue()
        {
            return new byte[this.PacketSize];
        }

        /// <summary>
        /// Names the collector in messages.
        /// </summary>
        public string a()
        {
            return this.name;
        }

        /// <summary>
        /// Final hop only: each trace sends one probe, to the target.
        /// </summary>
        public bool A()
        {
            return this.finalHopOnly;
        }

        public void A(bool finalHopOnly)
        {
            this.finalHopOnly = finalHopOnly;
        }
    }
}
