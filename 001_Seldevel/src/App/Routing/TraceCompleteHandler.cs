/*
 * Callback that HardCollector raises once for each completed trace, with the args of its target
 * hop.
 */
namespace App.Routing
{
    public delegate void TraceCompleteHandler(Seldevel.Model.ITraceEventArgs a);
}
