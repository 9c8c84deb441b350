/*
 * Event data naming the collector whose trace interval changed.
 */
namespace Seldevel.Model
{
    public interface ITraceIntervalChangedArgs
    {
        string CollectorID { get; }
    }
}
