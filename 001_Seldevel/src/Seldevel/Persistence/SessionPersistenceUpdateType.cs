/*
 * Names the two session changes: a session newly persisted, or deleted.
 */
namespace Seldevel.Persistence
{
    public enum SessionPersistenceUpdateType
    {
        NewSessionPersisted,
        SessionDeleted
    }
}
