/*
 * Numbers statistics by position in the constructor's names: given x, y, y gets Index 1, the slot
 * a row reads.
 */
using System.Collections.Generic;
using System.Linq;

namespace PingHistory
{
    public class StatDefList
    {
        private readonly List<StatDef> stats = new List<StatDef>();

        public StatDefList(params string[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                stats.Add(new StatDef(names[i], i));
            }
        }

        /// <summary>
        /// Null for an unknown name; the first of duplicates wins.
        /// </summary>
        public StatDef GetStat(string name) => stats.FirstOrDefault(s => s.Name == name);

        /// <summary>
        /// The packet count.
        /// </summary>
        public StatDef GetStatToDisplay() => GetStat(TraceStatsResult.PacketCount);
    }
}
