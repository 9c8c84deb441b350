/*
 * Carries the kind of persistence change and the ID of the session it concerns.
 */
namespace Seldevel.Persistence
{
    public class SessionPersistenceUpdateArgs
    {
        public SessionPersistenceUpdateType UpdateType { get; set; }

        public string SessionID { get; set; }
    }
}
