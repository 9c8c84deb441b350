/*
 * Exercises a time-bucketed cache of DateTime items through a shared helper whose loader records
 * each requested range and returns one item per minute from the start of the range up to, but not
 * including, its end. The tests check three things: a miss widens the load to whole five-minute
 * buckets and fetches it once; the recent-item reads honour both of their bounds; and a loader
 * that fails partway through enumeration leaves its buckets unreadable. Test parallelization is
 * turned off for the whole assembly because other test classes here swap the process-wide
 * Console.Error and set a root folder through the same static accessor.
 */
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
        /// <summary>
        /// Each item is its own timestamp, so assertions compare the returned DateTimes directly,
        /// and the passed-in list lets a test count and inspect every range the cache asked for.
        /// </summary>
        private static TimeSeriesCache<DateTime> NewCache(List<(DateTime, DateTime)> loads)
        {
            return new TimeSeriesCache<DateTime>
            {
                GetTimestamp = t => t,
                LoadRange = (from, to) =>
                {
                    loads.Add((from, to));
                    var items = new List<DateTime>();
                    // The end is exclusive, so a load of 10:00 to 10:15 yields the fifteen items
                    // 10:00 through 10:14.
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
            // 10:02 rounds down to 10:00 and 10:13 rounds up to the 10:15 end of its bucket, so
            // the single load spans 10:00 to 10:15 rather than the requested range.
            Assert.Equal((from.AddMinutes(-2), to.AddMinutes(2)), loads[0]);
            // Only the eleven minutes 10:02 to 10:12 come back, so items loaded for the bucket
            // edges are trimmed to the requested range.
            Assert.Equal(Enumerable.Range(0, 11).Select(i => from.AddMinutes(i)), first);
            Assert.Equal(first, second);
            // The repeated call is the one hit, and the first call is the one full fetch.
            Assert.Equal(1, cache.HitCount);
            Assert.Equal(1, cache.FullFetchCount);
        }

        [Fact]
        public void RecentReadsFromTheCacheKeepWithinTheirBounds()
        {
            var cache = NewCache(new List<(DateTime, DateTime)>());
            var from = new DateTime(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);
            // Fills the buckets from 10:00 through 10:10 with one item per minute so that both
            // recent reads below fall inside loaded data.
            cache.GetRange(from, from.AddMinutes(14));

            // 10:05 and 10:06 share a bucket with the earliest bound 10:07, 10:08 and 10:09 with
            // the latest bound 10:08.
            Assert.Equal(Enumerable.Range(7, 6).Select(m => from.AddMinutes(m)), cache.GetRecentBefore(from.AddMinutes(13), 10, from.AddMinutes(7)));
            // Here 10:02 is included and 10:08 is excluded, which gives the six items 10:02 to
            // 10:07 even though ten were allowed.
            Assert.Equal(Enumerable.Range(2, 6).Select(m => from.AddMinutes(m)), cache.GetRecentAfter(from.AddMinutes(2), 10, from.AddMinutes(8)));
        }

        [Fact]
        public void FailedLoadMakesLaterReadsOfItsBucketsThrow()
        {
            var cache = NewCache(new List<(DateTime, DateTime)>());
            // Keeps the original loader so the wrapper can reuse its items; Select is lazy, so the
            // throw happens while the cache enumerates the result, not when LoadRange returns.
            var load = cache.LoadRange;
            // The load fails midway, after 10:00 to 10:02 reached their bucket.
            cache.LoadRange = (from, to) => load(from, to).Select(t => t.Minute < 3 ? t : throw new InvalidOperationException("store down"));
            var from = new DateTime(2026, 1, 1, 10, 0, 0, DateTimeKind.Utc);

            // The first read surfaces the loader's own exception, while every later read of the
            // same buckets, the recent reads included, gets CacheException, and nothing remains
            // cached.
            Assert.Throws<InvalidOperationException>(() => cache.GetRange(from, from.AddMinutes(1)));
            Assert.Throws<CacheException>(() => cache.GetRange(from, from.AddMinutes(1)));
            Assert.Throws<CacheException>(() => cache.GetRecentBefore(from.AddMinutes(3), 2, from));
            Assert.Throws<CacheException>(() => cache.GetRecentAfter(from, 2, from.AddMinutes(3)));
            Assert.Empty(cache.GetAllCached());
        }
    }
}
