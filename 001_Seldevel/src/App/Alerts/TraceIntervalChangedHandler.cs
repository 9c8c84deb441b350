/*
 * Callback that takes the id of a collector whose trace interval changed.
 */
namespace App.Alerts
{
    public delegate void TraceIntervalChangedHandler(string collectorID);
}
