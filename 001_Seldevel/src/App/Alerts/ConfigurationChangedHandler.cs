/*
 * Callback that takes the id of a collector whose configuration changed.
 */
namespace App.Alerts
{
    public delegate void ConfigurationChangedHandler(string collectorID);
}
