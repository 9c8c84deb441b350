using System.Collections;
using System.Collections.Generic;

namespace c
{
    /// <summary>
    /// Values kept in key order; enumerates as key/value pairs in that order.
    /// </summary>
    public class SlotTable<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        protected readonly SortedList<TKey, TValue> Items = new SortedList<TKey, TValue>();

        public bool TryGetValue(TKey key, out TValue value)
        {
            return Items.TryGetValue(key, out value);
        }

        public void Add(TKey key, TValue value)
        {
            Items.Add(key, value);
        }

        /// <summary>
        /// The values in ascending key order.
        /// </summary>
        public IList<TValue> c()
        {
            return Items.Values;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
