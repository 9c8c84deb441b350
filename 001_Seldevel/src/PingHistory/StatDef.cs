namespace PingHistory
{
    /// <summary>
    /// One named statistic; Index is its place in a row.
    /// </summary>
    public class StatDef
    {
        public StatDef(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public string Name { get; }

        public int Index { get; }

        public double Get(IRouteHostStat row) => row[this];
    }
}
