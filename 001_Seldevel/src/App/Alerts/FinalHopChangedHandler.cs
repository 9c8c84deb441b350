/*
 * Callback that takes the id of a collector whose final-hop setting changed.
 */
namespace App.Alerts
{
    public delegate void FinalHopChangedHandler(string collectorID);
}
