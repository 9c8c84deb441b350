/*
 * Callback that takes a progress percentage as a float, with a text.
 */
namespace App.Alerts
{
    public delegate void ProgressUpdatedHandler(float percent, string text);
}
