/*
 * Callback that receives the id of a collector whose start failed.
 */
namespace App.Alerts
{
    public delegate void CollectorFailedHandler(string collectorID);
}
