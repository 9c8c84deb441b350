using System;

namespace Seldevel.Model
{
    public interface INextTraceStartedEventArgs
    {
        /// <summary>
        /// The start of the trace, which is also the key its replies and its history entry carry.
        /// </summary>
        DateTime TraceDate { get; }
    }
}
