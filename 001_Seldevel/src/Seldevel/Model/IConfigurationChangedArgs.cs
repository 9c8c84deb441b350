/*
 * Event data naming the collector whose configuration changed.
 */
namespace Seldevel.Model
{
    public interface IConfigurationChangedArgs
    {
        string CollectorID { get; }
    }
}
