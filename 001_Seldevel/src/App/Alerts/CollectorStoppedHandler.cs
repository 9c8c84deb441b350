/*
 * Callback that receives the id of a stopped or paused collector.
 */
namespace App.Alerts
{
    public delegate void CollectorStoppedHandler(string collectorID);
}
