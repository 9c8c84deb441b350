// Stands in for the remoting transport (an outside server): the ping service is reached through
// none here, so the transport has no members.
namespace Remoting
{
    public interface IServerTransport
    {
    }
}
