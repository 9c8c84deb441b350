/*
 * Empty marker interface for quality change events; it declares no members.
 */
namespace Seldevel.Model
{
    public interface IQualityChangedEvent
    {
    }
}
