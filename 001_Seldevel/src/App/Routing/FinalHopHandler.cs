/*
 * Callback that receives the arguments of a final-hop-only change for a collector.
 */
namespace App.Routing
{
    public delegate void FinalHopHandler(Seldevel.Model.IFinalHopOnlyChangedArgs a);
}
