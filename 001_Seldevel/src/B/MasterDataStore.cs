/*
 * Keeps the squads and session rows in memory and mirrors both into one JSON document, with Squads
 * and Sessions properties. The store object is the lock: its own methods take it, and so do those
 * of its SessionTable, and Save runs inside it, so a reader never sees a half-done change. A row
 * that SessionTable saves is then reported through RaisePersisted to the callback set with
 * A(StringCallback).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Seldevel.Persistence;

namespace B
{
    /// <summary>
    /// The master data: squads and session rows in the data folder's masterdata.json. The file is
    /// created when missing and rewritten after each change.
    /// </summary>
    public class MasterDataStore
    {
        private readonly string path;

        private readonly List<E.SquadRecord> squads;

        private readonly SessionTable sessions;

        private StringCallback onPersisted;

        private StringCallback onDeleted;

        private MasterDataRefreshCallback onRefresh;

        public MasterDataStore(string folder)
        {
            this.path = Path.Combine(folder, "masterdata.json");
            // A missing file gives an empty object, so both lists start empty. A file without a
            // Squads or Sessions property yields an empty list for that property.
            JObject data = File.Exists(this.path) ? JObject.Parse(File.ReadAllText(this.path)) : new JObject();
            this.squads = data["Squads"]?.ToObject<List<E.SquadRecord>>() ?? new List<E.SquadRecord>();
            this.sessions = new SessionTable(this, data["Sessions"]?.ToObject<List<SquadSession>>() ?? new List<SquadSession>());
            // The existence check is repeated after loading, so a new store writes its empty lists
            // at once and c() always has a file to read.
            if (!File.Exists(this.path))
            {
                Directory.CreateDirectory(folder);
                this.Save();
            }
        }

        public void A(StringCallback onPersisted)
        {
            this.onPersisted = onPersisted;
        }

        public void B(StringCallback onDeleted)
        {
            this.onDeleted = onDeleted;
        }

        public void A(MasterDataRefreshCallback onRefresh)
        {
            this.onRefresh = onRefresh;
        }

        public SessionTable C()
        {
            return this.sessions;
        }

        public byte[] c()
        {
            // This runs under the same lock as Save, so it never reads the file while it is half
            // written.
            lock (this)
            {
                return File.ReadAllBytes(this.path);
            }
        }

        public List<E.SquadRecord> GetSquads()
        {
            lock (this)
            {
                // Returns a copy, so callers can enumerate it while other threads add squads.
                return new List<E.SquadRecord>(this.squads);
            }
        }

        /// <summary>
        /// Adds a squad with the next free DbID.
        /// </summary>
        public E.SquadRecord AddSquad(string name, bool isSentinel)
        {
            lock (this)
            {
                // The new DbID is one more than the highest DbID in use: ids 1 and 3 give 4, and
                // an empty list gives 0 + 1 = 1 through DefaultIfEmpty.
                var squad = new E.SquadRecord { DbID = this.squads.Select(x => x.DbID).DefaultIfEmpty(0).Max() + 1, Name = name, IsSentinel = isSentinel };
                this.squads.Add(squad);
                this.Save();
                return squad;
            }
        }

        /// <summary>
        /// Callers hold the store's lock. Each call writes the whole file, both lists included, not
        /// only the change.
        /// </summary>
        internal void Save()
        {
            File.WriteAllText(this.path, JsonConvert.SerializeObject(new { Squads = this.squads, Sessions = this.sessions.Rows }, Formatting.Indented));
        }

        internal void RaisePersisted(string sessionId)
        {
            this.onPersisted?.Invoke(sessionId);
        }
    }
}
