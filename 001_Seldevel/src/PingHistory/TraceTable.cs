using System;
using System.Collections.Generic;

namespace PingHistory
{
    /// <summary>
    /// The traces of a collector by start time.
    /// </summary>
    public class TraceTable : global::c.SlotTable<DateTime, global::c.TimeSlot>
    {
        public int Count => Items.Count;

        /// <summary>
        /// Adds a trace; a start time already taken throws ArgumentException.
        /// </summary>
        public global::c.TimeSlot this[DateTime start]
        {
            set { Items.Add(start, value); }
        }

        public void A(global::c.TimeSlot slot)
        {
            Items.Add(slot.d(), slot);
        }

        public void A(IEnumerable<global::c.TimeSlot> slots)
        {
            foreach (global::c.TimeSlot slot in slots)
            {
                Items.Add(slot.d(), slot);
            }
        }

        /// <summary>
        /// Removes count traces from index on, oldest first.
        /// </summary>
        public void A(int index, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Items.RemoveAt(index);
            }
        }
    }
}
