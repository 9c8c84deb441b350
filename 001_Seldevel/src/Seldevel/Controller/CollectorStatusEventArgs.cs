/*
 * Mutable event data of a collector status change: what happened, the resulting status, and which
 * collector.
 */
namespace Seldevel.Controller
{
    public class CollectorStatusEventArgs : ICollectorStatusEventArgs
    {
        public CollectorAction Action { get; set; }

        public CollectorStatus NewStatus { get; set; }

        public string CollectorID { get; set; }

        public bool FirstTimeStarted { get; set; }
    }
}
