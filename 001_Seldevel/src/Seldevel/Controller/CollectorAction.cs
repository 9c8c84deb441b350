/*
 * The kinds of collector lifecycle change reported in status events.
 */
namespace Seldevel.Controller
{
    public enum CollectorAction
    {
        Initialized,
        Started,
        Stopped,
        Failed,
        Removed
    }
}
