namespace PingHistory
{
    /// <summary>
    /// One host's statistics over a time range.
    /// </summary>
    public interface IRouteHostStat
    {
        StatDefList StatDefs { get; }

        double this[StatDef def] { get; }

        int HostID { get; }
    }
}
