/*
 * Concurrent map from integer keys to TimeSlot caches that records the UTC time it was created.
 */
using System;
using System.Collections.Concurrent;

namespace App.Routing
{
    public class BucketMap : ConcurrentDictionary<int, TimeSeriesCache<c.TimeSlot>>
    {
        public DateTime CreatedAt = DateTime.UtcNow;
    }
}
