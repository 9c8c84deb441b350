/*
 * Declares the SessionState class, which has no members of its own.
 */
namespace b
{
    public class SessionState
    {
    }
}
