using System;

namespace b
{
    /// <summary>
    /// A scheduled trace task of one collector, due at a time in cX ticks.
    /// </summary>
    public class bg
    {
        internal bool enableTimeoutHandler;

        internal bG callback;

        private string collectorID;

        private TimeSpan interval;

        private int packetCount;

        private long dueTicks;

        private DateTime deadlineUtc;

        /// <summary>
        /// True only for the first task of a start, built outside the tracer.
        /// </summary>
        public void A(bool enableTimeoutHandler)
        {
            this.enableTimeoutHandler = enableTimeoutHandler;
        }

        public void A(bG callback)
        {
            this.callback = callback;
        }

        public void A(string collectorID)
        {
            this.collectorID = collectorID;
        }

        public void A(TimeSpan interval)
        {
            this.interval = interval;
        }

        /// <summary>
        /// The number of probes of the next pass.
        /// </summary>
        public void A(int packetCount)
        {
            this.packetCount = packetCount;
        }

        public void A(long dueTicks)
        {
            this.dueTicks = dueTicks;
        }

        public long A()
        {
            return this.dueTicks;
        }

        public void A(DateTime deadlineUtc)
        {
            this.deadlineUtc = deadlineUtc;
        }
    }
}
