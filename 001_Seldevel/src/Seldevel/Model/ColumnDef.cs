/*
 * A statistics column that looks up its stat by name in a row and converts it to the requested
 * type.
 */
using System;
using System.Globalization;
using PingHistory;

namespace Seldevel.Model
{
    /// <summary>
    /// A statistics column: it shows the stat named StatName.
    /// </summary>
    public class ColumnDef
    {
        public ColumnDef(string name, string statName)
        {
            Name = name;
            StatName = statName;
        }

        public string Name { get; }

        public string StatName { get; }

        public T GetValue<T>(IRouteHostStat row)
        {
            // Converts with the invariant culture, so numeric text parses the same whatever the
            // machine's locale.
            return (T)Convert.ChangeType(row[row.StatDefs.GetStat(StatName)], typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
