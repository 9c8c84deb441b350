/*
 * Empty marker interface for event data of client alert actions.
 */
namespace Seldevel.Alerts
{
    public interface IClientAlertActionEventArgs
    {
    }
}
