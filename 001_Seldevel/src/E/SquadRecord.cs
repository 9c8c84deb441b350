namespace E
{
    /// <summary>
    /// A squad of the master data: the regular one holds the user's sessions, the sentinel one those
    /// the cloud hub defines.
    /// </summary>
    public class SquadRecord
    {
        public int DbID { get; set; }

        public string Name { get; set; }

        public bool IsSentinel { get; set; }
    }
}
