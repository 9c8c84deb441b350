/*
 * Callback that HardCollector raises from its tracer's PacketSent, once per trace started.
 */
namespace App.Routing
{
    public delegate void NextTraceStartedHandler(Seldevel.Model.INextTraceStartedEventArgs a);
}
