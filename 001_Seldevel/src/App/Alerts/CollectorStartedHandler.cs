/*
 * Callback that receives the id of a collector that has just started.
 */
namespace App.Alerts
{
    public delegate void CollectorStartedHandler(string collectorID);
}
