/*
 * Event data naming the collector whose final-hop-only setting changed.
 */
namespace Seldevel.Model
{
    public interface IFinalHopOnlyChangedArgs
    {
        string CollectorID { get; }
    }
}
