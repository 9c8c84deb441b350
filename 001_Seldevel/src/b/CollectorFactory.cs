/*
 * Declares the CollectorFactory class, which has no members of its own.
 */
namespace b
{
    public class CollectorFactory
    {
    }
}
