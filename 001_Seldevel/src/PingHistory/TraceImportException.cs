/*
 * Signals a negative count or an out-of-range hop index in trace data.
 */
using System;

namespace PingHistory
{
    public class TraceImportException : Exception
    {
        public TraceImportException(string message) : base(message) { }
    }
}
