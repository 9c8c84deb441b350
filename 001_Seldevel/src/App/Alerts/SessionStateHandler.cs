/*
 * Callback that takes a session id when that session's state changes.
 */
namespace App.Alerts
{
    public delegate void SessionStateHandler(string sessionID);
}
