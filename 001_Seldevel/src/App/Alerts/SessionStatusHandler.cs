/*
 * Callback that takes a session id when that session's status changes.
 */
namespace App.Alerts
{
    public delegate void SessionStatusHandler(string sessionID);
}
