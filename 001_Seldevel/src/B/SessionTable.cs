using System.Collections.Generic;
using Seldevel.Persistence;

namespace B
{
    /// <summary>
    /// The session rows of the master data; the store writes its file after each change.
    /// </summary>
    public class SessionTable
    {
        private readonly MasterDataStore store;

        internal readonly List<SquadSession> Rows;

        internal SessionTable(MasterDataStore store, List<SquadSession> rows)
        {
            this.store = store;
            this.Rows = rows;
        }

        public List<SquadSession> GetRows()
        {
            lock (this.store)
            {
                return new List<SquadSession>(this.Rows);
            }
        }

        /// <summary>
        /// Replaces the row with the same SessionID, or adds it. A row without a target keeps the
        /// stored one.
        /// </summary>
        public void A(SquadSession row)
        {
            lock (this.store)
            {
                int index = this.Rows.FindIndex(x => x.SessionID == row.SessionID);
                if (index < 0)
                {
                    this.Rows.Add(row);
                }
                else
                {
                    row.Target = row.Target ?? this.Rows[index].Target;
                    this.Rows[index] = row;
                }

                this.store.Save();
            }

            this.store.RaisePersisted(row.SessionID);
        }
    }
}
