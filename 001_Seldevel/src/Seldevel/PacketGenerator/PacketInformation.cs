using System;
using System.Net;

namespace Seldevel.PacketGenerator
{
    /// <summary>
    /// One probe of a trace, and after it comes back, its reply.
    /// </summary>
    public class PacketInformation
    {
        public PacketInformation(string collectorID, DateTime traceDateTime, IPAddress targetAddress, int pingTypeID, ushort hop, int packetSize, int timeout, TimeSpan interHopDelay, byte tosDscp, byte[] cargo, bool allowFragmentation, string networkInterface)
        {
            this.CollectorID = collectorID;
            this.TraceDateTime = traceDateTime;
            this.TargetAddress = targetAddress;
            this.Hop = hop;
            this.Timeout = timeout;
            this.Cargo = cargo;
            this.AllowFragmentation = allowFragmentation;
        }

        public string CollectorID { get; }

        public DateTime TraceDateTime { get; }

        public IPAddress TargetAddress { get; }

        /// <summary>
        /// The TTL of the probe; 0 is the target probe.
        /// </summary>
        public ushort Hop { get; }

        /// <summary>
        /// Milliseconds to wait for the reply.
        /// </summary>
        public int Timeout { get; }

        public byte[] Cargo { get; }

        public bool AllowFragmentation { get; }

        public GeneratorSettings GeneratorSettings { get; set; }

        public long TraceNumber { get; set; }

        /// <summary>
        /// Sent at full TTL straight to the target.
        /// </summary>
        public bool IsTargetProbe { get; private set; }

        /// <summary>
        /// The address that answered; IPAddress.None when nothing did.
        /// </summary>
        public IPAddress ReplyAddress { get; set; }

        /// <summary>
        /// Milliseconds, or LatencySentinels.Km when nothing answered.
        /// </summary>
        public float Latency { get; set; }

        /// <summary>
        /// The reply came from the target.
        /// </summary>
        public bool IsTargetIP { get; set; }

        public bool IsTimeoutOrNotParticipating { get; set; }

        /// <summary>
        /// The hop takes no part in traces; the trace is then not extended.
        /// </summary>
        public bool IsNotParticipating { get; set; }

        /// <summary>
        /// The trace is to be dropped.
        /// </summary>
        public bool IsIgnore { get; set; }

        public void MakeTargetProbe()
        {
            this.IsTargetProbe = true;
        }
    }
}
