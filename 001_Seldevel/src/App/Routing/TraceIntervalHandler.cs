/*
 * Callback that HardCollector raises when its trace interval takes a new value.
 */
namespace App.Routing
{
    public delegate void TraceIntervalHandler(Seldevel.Model.ITraceIntervalChangedArgs a);
}
