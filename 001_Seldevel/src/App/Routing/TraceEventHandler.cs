/*
 * Callback that HardCollector raises from its tracer's ResultReady, with that result's arguments.
 */
namespace App.Routing
{
    public delegate void TraceEventHandler(Seldevel.Model.ITraceEventArgs a);
}
