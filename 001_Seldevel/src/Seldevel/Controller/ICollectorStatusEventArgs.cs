/*
 * Read-only view of a collector status change event for its subscribers.
 */
namespace Seldevel.Controller
{
    public interface ICollectorStatusEventArgs
    {
        CollectorAction Action { get; }

        CollectorStatus NewStatus { get; }

        string CollectorID { get; }

        bool FirstTimeStarted { get; }
    }
}
