/*
 * Declares an empty interface that configuration types such as ServerConfiguration implement.
 */
namespace Seldevel.Settings
{
    public interface IBaseConfiguration
    {
    }
}
