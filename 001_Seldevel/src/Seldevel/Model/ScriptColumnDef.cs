using Newtonsoft.Json.Linq;

namespace Seldevel.Model
{
    /// <summary>
    /// A column computed by a script: CalculationDef holds "Script", which defines calculate(ctx),
    /// and "StatsNeeded", the stats set as script globals before it runs.
    /// </summary>
    public class ScriptColumnDef : ColumnDef
    {
        public ScriptColumnDef(string name, JObject calculationDef) : base(name, null)
        {
            CalculationDef = calculationDef;
        }

        public JObject CalculationDef { get; }
    }
}
