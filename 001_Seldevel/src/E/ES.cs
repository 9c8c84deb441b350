/*
 * Carries the start time of the next trace; the A overloads, picked by argument type, also store
 * an interval and a trace number in private fields.
 */
using System;
using Seldevel.Model;

namespace E
{
    /// <summary>
    /// A trace has started.
    /// </summary>
    public class ES : INextTraceStartedEventArgs
    {
        private TimeSpan interval;

        private int traceNumber;

        public DateTime TraceDate { get; private set; }

        public void A(DateTime start)
        {
            this.TraceDate = start;
        }

        public void A(TimeSpan interval)
        {
            this.interval = interval;
        }

        public void A(int traceNumber)
        {
            this.traceNumber = traceNumber;
        }
    }
}
