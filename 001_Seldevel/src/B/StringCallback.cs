/*
 * Callback that takes a session id; the master data store raises it after saving that session's
 * row.
 */
namespace B
{
    public delegate void StringCallback(string sessionId);
}
