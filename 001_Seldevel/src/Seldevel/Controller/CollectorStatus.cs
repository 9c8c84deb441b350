/*
 * The states a collector can be in, reported with status changes.
 */
namespace Seldevel.Controller
{
    public enum CollectorStatus
    {
        Uninitialized,
        Running,
        Paused,
        AdminPaused
    }
}
