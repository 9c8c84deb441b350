using System;
using System.Collections.Generic;
using System.Linq;
using App.Routing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class CacheTests
    {
        private static TimeSeriesCache<DateTime> NewCache(List<(DateTime, DateTime)> loads)
        {
            return new TimeSeriesCache<DateTime>
            {
                GetTimestamp = t => t,
                LoadRange = (from, to) =>
                {
                    loads.Add((from, to));
                    var items = new List<DateTime>();
                    for (DateTime t = from; t < to; t = t.AddMinutes(1)) items.Add(t);
                    return items;
                },
            };
        }

        [Fact]
        public void GetRangeLoadsMissingBucketsOnceAndServesRepeatsFromCache()
        {
            var loads = new List<(DateTime, DateTime)>();
            var cache = NewCache(loads);
            var from = new DateTime(2026, 1, 1, 10, 2, 0, DateTimeKind.Utc);
            var to = new DateTime(2026, 1, 1, 10, 13, 0, DateTimeKind.Utc);

            var first = cache.GetRange(from, to);
            var second = cache.GetRange(from, to);

            // Buckets 10:00, 10:05 and 10:10 are loaded together in one call.
            Assert.Single(loads);
            Assert.Equal((from.AddMinutes(-2), to.AddMinutes(2)), loads[0]);
            Assert.Equal(Enumerable.Range(0, 11).Select(i => from.AddMinutes(i)), first);
            Assert.Equal(first, second);
            Assert.Equal(1, cache.HitCount);
            Assert.Equal(1, cache.FullFetchCount);
        }

        [Fact]
        public void FailedLoadMakesLaterReadsOfItsBucketsThrow()
        {
            var cache = NewCache(new List<(DateTime, DateTime)>());
            cache.LoadRange = (from, to) => throw new InvalidOperationException("store down");
            var from = new DateTime(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);

            Assert.Throws<InvalidOperationException>(() => cache.GetRange(from, from.AddMinutes(1)));
            Assert.Throws<CacheException>(() => cache.GetRange(from, from.AddMinutes(1)));
        }
    }
}
