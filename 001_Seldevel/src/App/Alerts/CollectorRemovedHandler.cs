/*
 * Callback that receives the id of a collector removed from the service.
 */
namespace App.Alerts
{
    public delegate void CollectorRemovedHandler(string collectorID);
}
