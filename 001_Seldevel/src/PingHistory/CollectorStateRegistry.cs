/*
 * A stateless type whose instances have no fields, methods or properties.
 */
namespace PingHistory
{
    public class CollectorStateRegistry
    {
        public CollectorStateRegistry(bool flag)
        {
        }
    }
}
