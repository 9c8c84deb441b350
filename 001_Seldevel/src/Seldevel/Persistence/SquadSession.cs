namespace Seldevel.Persistence
{
    /// <summary>
    /// A session row of the master data. RunningState is 0 stopped, 1 running, 2 admin-paused.
    /// A row written without a target keeps the stored one.
    /// </summary>
    public class SquadSession
    {
        public string SessionID { get; set; }

        public string Target { get; set; }

        public int TraceInterval { get; set; }

        public int RunningState { get; set; }

        public string ConfigID { get; set; }

        public int SquadDbID { get; set; }
    }
}
