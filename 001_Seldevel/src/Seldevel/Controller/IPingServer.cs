/*
 * Empty interface for the ping server; it declares no members.
 */
namespace Seldevel.Controller
{
    public interface IPingServer
    {
    }
}
