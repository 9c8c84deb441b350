/*
 * Empty interface for ping server settings; it declares no members.
 */
namespace Seldevel.Controller
{
    public interface IPingServerSettings
    {
    }
}
