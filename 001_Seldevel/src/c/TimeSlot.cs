using System;
using System.Collections.Generic;
using PingHistory;

namespace c
{
    /// <summary>
    /// One trace: its start time, interval, number, route and the latency at each hop.
    /// </summary>
    public class TimeSlot
    {
        private TimeSpan interval;

        private long traceNumber;

        private readonly cA latencies = new cA();

        private bool firstAfterGap;

        private bool targetReached;

        public TimeSlot(bool firstAfterGap, DateTime startUtc, TimeSpan interval, RouteSnapshot route)
        {
            this.firstAfterGap = firstAfterGap;
            Start = startUtc;
            this.interval = interval;
            Route = route;
        }

        public TimeSlot(RouteSnapshot route)
        {
            Route = route;
        }

        public DateTime Start { get; private set; }

        public RouteSnapshot Route { get; private set; }

        public bool Complete { get; private set; }

        public DateTime d() => Start;

        public void A(DateTime start)
        {
            Start = start;
        }

        public TimeSpan E() => interval;

        public void A(TimeSpan interval)
        {
            this.interval = interval;
        }

        public long A() => traceNumber;

        public void A(long n)
        {
            traceNumber = n;
        }

        public RouteSnapshot B() => Route;

        public void A(RouteSnapshot route)
        {
            Route = route;
        }

        public cA e() => latencies;

        public bool C() => Complete;

        public void a(bool complete)
        {
            Complete = complete;
        }

        /// <summary>
        /// The first trace after a start or a gap.
        /// </summary>
        public void B(bool firstAfterGap)
        {
            this.firstAfterGap = firstAfterGap;
        }

        public bool D() => firstAfterGap;

        /// <summary>
        /// True when the target answered a hop probe, false when it was appended after the route.
        /// </summary>
        public void b(bool targetReached)
        {
            this.targetReached = targetReached;
        }

        public IEnumerable<KeyValuePair<ushort, float>> ScoreHopList() => latencies;
    }
}
