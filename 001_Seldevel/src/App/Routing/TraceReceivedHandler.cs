/*
 * Callback that receives the trace event arguments of a received trace.
 */
namespace App.Routing
{
    public delegate void TraceReceivedHandler(Seldevel.Model.ITraceEventArgs a);
}
