/*
 * Caches items in fixed-width time buckets and fills gaps on demand through LoadRange. GetRange
 * reserves missing buckets under a lock and loads one contiguous span outside the lock. It then
 * fills the reserved buckets and waits for buckets that other callers are still loading. The
 * recent-before and recent-after queries read buckets directly and fall back to GetRange when a
 * bucket is missing, loading or failed. Every access to bucket state takes syncRoot with a
 * 60-second timeout that throws when it expires. GetTimestamp and LoadRange must be set before
 * GetRange is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Seldevel.Utils;
using Localization;

namespace App.Routing
{
    public class TimeSeriesCache<T>
    {
        /// <summary>
        /// State of one time slot: Items stays null until a load delivers something. loading holds
        /// the event of the GetRange call filling the bucket and is null once that call ends.
        /// failed marks a load that threw.
        /// </summary>
        private class Bucket
        {
            internal List<T> Items;

            internal DateTime LastAccessUtc;

            internal ManualResetEventSlim loading;

            internal bool failed;
        }

        public Func<T, DateTime> GetTimestamp;

        public Func<DateTime, DateTime, IEnumerable<T>> LoadRange;

        public TimeSpan BucketSpan = TimeSpan.FromMinutes(5.0);

        /// <summary>
        /// The hit, partial-fetch and full-fetch counters are incremented with Interlocked, so
        /// concurrent GetRange calls don't lose increments.
        /// </summary>
        public int HitCount;

        public int PartialFetchCount;

        public int FullFetchCount;

        /// <summary>
        /// Buckets not read within this span are removed by EvictStale, unless they are still
        /// loading.
        /// </summary>
        public TimeSpan StaleAfter = TimeSpan.FromMinutes(3.0);

        private readonly Dictionary<int, Bucket> buckets = new Dictionary<int, Bucket>();

        private readonly object syncRoot = new object();

        private Df errorHandler;

        /// <summary>
        /// Lock-free subscribe: combines the handler with the current delegate and retries the
        /// compare-exchange if another thread replaced errorHandler in between.
        /// </summary>
        public void AddErrorHandler(Df handler)
        {
            Df current = errorHandler;
            Df previous;
            do
            {
                previous = current;
                Df combined = (Df)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref errorHandler, combined, previous);
            }
            while ((object)current != previous);
        }

        /// <summary>
        /// Same retry loop as AddErrorHandler, but built with Delegate.Remove.
        /// </summary>
        public void RemoveErrorHandler(Df handler)
        {
            Df current = errorHandler;
            Df previous;
            do
            {
                previous = current;
                Df remaining = (Df)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref errorHandler, remaining, previous);
            }
            while ((object)current != previous);
        }

        /// <summary>
        /// Example with the default 5-minute span: the divisor is 300,000, so a ToUnixTime value of
        /// 899,999 gives index 2 and 900,000 gives index 3. The cast truncates the quotient.
        /// </summary>
        protected virtual int ToBucketIndex(DateTime time)
        {
            return (int)(time.ToUnixTime() / (1000.0 * BucketSpan.TotalSeconds));
        }

        /// <summary>
        /// Maps an index back to its bucket's start: index 3 with a 5-minute span yields
        /// FromUnixTime(900,000).
        /// </summary>
        protected virtual DateTime FromBucketIndex(int index)
        {
            return (index * (long)BucketSpan.TotalSeconds * 1000).FromUnixTime();
        }

        /// <summary>
        /// Keeps only items in the half-open interval [from, to). A failed bucket anywhere in the
        /// source aborts the whole read with CacheException, and capacity is only a size hint.
        /// </summary>
        private List<T> CollectRange(List<Bucket> source, DateTime from, DateTime to, int capacity)
        {
            List<T> list = new List<T>(capacity);
            foreach (Bucket bucket in source)
            {
                if (bucket.failed)
                {
                    throw new CacheException(string.Format(AlertText.GR(), from, to));
                }
                if (bucket.Items != null)
                {
                    list.AddRange(bucket.Items.Where((T item) => GetTimestamp(item) >= from && GetTimestamp(item) < to));
                }
            }
            return list;
        }

        public List<T> GetRange(DateTime from, DateTime to)
        {
            if (GetTimestamp == null)
            {
                throw new Exception(AlertText.Gr());
            }
            if (LoadRange == null)
            {
                throw new Exception(AlertText.GS());
            }
            // An inverted range returns empty without touching buckets. When from equals to, the
            // call still reserves and may load that one bucket, then returns nothing.
            if (to < from)
            {
                return new List<T>();
            }
            int firstIndex = ToBucketIndex(from);
            int lastIndex = ToBucketIndex(to);
            int firstMissing = -1;
            int lastMissing = -1;
            int cachedCount = 0;
            List<Bucket> list = new List<Bucket>(lastIndex - firstIndex + 1);
            List<Bucket> created = new List<Bucket>();
            List<ManualResetEventSlim> pending = new List<ManualResetEventSlim>();
            // One event is shared by every bucket this call creates, so other callers wait on a
            // single handle for each loader.
            ManualResetEventSlim manualResetEventSlim = null;
            if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
            {
                throw new Exception(AlertText.Gs());
            }
            try
            {
                // Phase one runs under the lock. Existing buckets are touched, and if another call
                // is filling one, its event is collected for waiting. Missing buckets are reserved
                // at once, so concurrent callers see them as loading instead of fetching them
                // again.
                for (int i = firstIndex; i <= lastIndex; i++)
                {
                    Bucket existing;
                    if (buckets.TryGetValue(i, out existing))
                    {
                        existing.LastAccessUtc = DateTime.UtcNow;
                        list.Add(existing);
                        cachedCount += existing.Items?.Count ?? 0;
                        if (existing.loading != null)
                        {
                            pending.Add(existing.loading);
                        }
                        continue;
                    }
                    if (manualResetEventSlim == null)
                    {
                        // Created unsignalled; it is set only in the finally below, after this
                        // call's buckets are filled or marked failed.
                        manualResetEventSlim = new ManualResetEventSlim(false, 1);
                    }
                    if (firstMissing < 0)
                    {
                        firstMissing = i;
                    }
                    lastMissing = i;
                    Bucket bucket = new Bucket
                    {
                        LastAccessUtc = DateTime.UtcNow,
                        loading = manualResetEventSlim
                    };
                    buckets[i] = bucket;
                    created.Add(bucket);
                    list.Add(bucket);
                }
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
            try
            {
                if (firstMissing >= 0)
                {
                    // Counted as a full fetch when every requested bucket was missing, and as a
                    // partial fetch otherwise.
                    if (firstMissing == firstIndex && lastMissing == lastIndex)
                    {
                        Interlocked.Increment(ref FullFetchCount);
                    }
                    else
                    {
                        Interlocked.Increment(ref PartialFetchCount);
                    }
                    // LoadRange runs outside the lock over one span, from the start of the first
                    // missing bucket to the start of the bucket after the last missing one.
                    // Example: buckets 10–14 with 11 and 13 missing loads FromBucketIndex(11) to
                    // FromBucketIndex(14), which includes the already cached bucket 12.
                    IEnumerable<T> enumerable = LoadRange(FromBucketIndex(firstMissing), FromBucketIndex(lastMissing + 1));
                    if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
                    {
                        throw new Exception(AlertText.Gs());
                    }
                    try
                    {
                        int currentIndex = -1;
                        Bucket target = null;
                        foreach (T item in enumerable)
                        {
                            int itemIndex = ToBucketIndex(GetTimestamp(item));
                            // The bucket is looked up again only when the index changes between
                            // consecutive items, or after a failed lookup left target null.
                            if (target == null || currentIndex != itemIndex)
                            {
                                currentIndex = itemIndex;
                                if (!buckets.TryGetValue(itemIndex, out target))
                                {
                                    // Items whose bucket is not in the dictionary are reported to
                                    // the error handlers and skipped. This covers items outside
                                    // the reserved span and buckets removed by RemoveRange during
                                    // the load.
                                    errorHandler?.Invoke(AlertText.GT(), new object[] { GetTimestamp(item), FromBucketIndex(firstMissing), FromBucketIndex(lastMissing), item });
                                    continue;
                                }
                                if (target.Items == null)
                                {
                                    target.Items = new List<T>();
                                }
                            }
                            // Only buckets reserved by this call are filled; without this check,
                            // an already cached bucket inside the span would receive its items a
                            // second time.
                            if (target.loading == manualResetEventSlim)
                            {
                                target.Items.Add(item);
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
                else
                {
                    Interlocked.Increment(ref HitCount);
                }
                // Phase three: clearing loading makes these buckets visible as complete to the
                // recent-item queries, GetAllCached and EvictStale.
                if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
                {
                    throw new Exception(AlertText.Gs());
                }
                try
                {
                    foreach (Bucket bucket in created)
                    {
                        bucket.loading = null;
                    }
                }
                finally
                {
                    Monitor.Exit(syncRoot);
                }
            }
            catch (Exception)
            {
                // On any failure, including a lock timeout, this call's buckets are marked failed,
                // so later reads of them throw CacheException until they are evicted or removed.
                // The original exception is then rethrown.
                if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
                {
                    throw new Exception(AlertText.Gs());
                }
                try
                {
                    foreach (Bucket bucket in created)
                    {
                        bucket.loading = null;
                        bucket.failed = true;
                    }
                }
                finally
                {
                    Monitor.Exit(syncRoot);
                }
                throw;
            }
            finally
            {
                // Set on both success and failure, which releases callers waiting on these
                // buckets.
                manualResetEventSlim?.Set();
            }
            if (pending.Count > 0)
            {
                // Waits with no timeout for other callers' loads; Distinct merges buckets that
                // share one loader's event. If that loader marked a bucket failed, CollectRange
                // then throws.
                WaitHandle.WaitAll(pending.Select((ManualResetEventSlim evt) => evt.WaitHandle).Distinct().ToArray());
            }
            return CollectRange(list, from, to, cachedCount);
        }

        /// <summary>
        /// Walks buckets backwards from the one holding the tick before cutoff; any missing,
        /// loading or failed bucket falls back to a full GetRange.
        /// </summary>
        public List<T> GetRecentBefore(DateTime cutoff, int count, DateTime earliest)
        {
            // Starting at the tick before cutoff means a cutoff exactly on a bucket boundary
            // starts in the previous bucket. For example, a cutoff at the start of bucket 3 begins
            // at bucket 2.
            int startIndex = ToBucketIndex(cutoff.AddTicks(-1L));
            int endIndex = ToBucketIndex(earliest);
            List<T> list = new List<T>();
            bool complete = true;
            // The lock is taken for each bucket and released in the finally on every continue,
            // break or return.
            for (int i = startIndex; i >= endIndex; i--)
            {
                if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
                {
                    throw new Exception(AlertText.Gs());
                }
                try
                {
                    if (buckets.TryGetValue(i, out var bucket))
                    {
                        if (bucket.loading != null || bucket.failed)
                        {
                            complete = false;
                            break;
                        }
                        bucket.LastAccessUtc = DateTime.UtcNow;
                        // Takes the newest items from earliest to before cutoff, up to what is
                        // still needed, keeping them in ascending order.
                        var found = bucket.Items?.Where((T item) => GetTimestamp(item) >= earliest && GetTimestamp(item) < cutoff).Reverse().Take(count - list.Count)
                            .Reverse()
                            .ToList();
                        if ((found?.Count ?? 0) > 0)
                        {
                            // Example with count 5: the newest bucket yields 3 items and the one
                            // before has 4, so Take(2) keeps its two newest. Prepending gives 5
                            // items in ascending order.
                            list.InsertRange(0, found);
                        }
                        // With count 0, the first present bucket already satisfies this test and
                        // an empty list is returned. If every bucket down to earliest is ready and
                        // still short, the list returned below holds fewer than count items.
                        if (list.Count < count)
                        {
                            continue;
                        }
                        return list;
                    }
                    complete = false;
                    break;
                }
                finally
                {
                    Monitor.Exit(syncRoot);
                }
            }
            if (complete)
            {
                return list;
            }
            // The fallback loads the whole window and keeps only its last count items.
            List<T> loaded = GetRange(earliest, cutoff.AddTicks(-1L));
            if (loaded.Count > count)
            {
                return loaded.Skip(loaded.Count - count).Take(count).ToList();
            }
            return loaded;
        }

        /// <summary>
        /// Skips buckets still loading or failed so partial loads are not returned.
        /// </summary>
        public List<T> GetAllCached()
        {
            List<T> list = new List<T>();
            if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
            {
                throw new Exception(AlertText.Gs());
            }
            try
            {
                // Dictionary enumeration order is unspecified, so the combined list is not
                // guaranteed to be in time order.
                foreach (KeyValuePair<int, Bucket> entry in buckets)
                {
                    if (entry.Value.loading == null && !entry.Value.failed && entry.Value.Items != null)
                    {
                        list.AddRange(entry.Value.Items);
                    }
                }
                return list;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// Unlike GetAllCached, this counts items in every bucket, including ones still loading or
        /// marked failed.
        /// </summary>
        public long CountCached()
        {
            long num = 0L;
            if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
            {
                throw new Exception(AlertText.Gs());
            }
            try
            {
                foreach (KeyValuePair<int, Bucket> entry in buckets)
                {
                    num += entry.Value.Items?.Count ?? 0;
                }
                return num;
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// Walks buckets forward from from; any missing, loading or failed bucket falls back to a
        /// full GetRange and its first count items.
        /// </summary>
        public List<T> GetRecentAfter(DateTime from, int count, DateTime latest)
        {
            int startIndex = ToBucketIndex(from);
            int endIndex = ToBucketIndex(latest);
            List<T> list = new List<T>();
            bool complete = true;
            for (int i = startIndex; i <= endIndex; i++)
            {
                if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
                {
                    throw new Exception(AlertText.Gs());
                }
                try
                {
                    if (buckets.TryGetValue(i, out var bucket))
                    {
                        if (bucket.loading != null || bucket.failed)
                        {
                            complete = false;
                            break;
                        }
                        bucket.LastAccessUtc = DateTime.UtcNow;
                        // Filters to [from, latest) with no tick adjustment and keeps the earliest
                        // matches first, up to the number still needed.
                        var found = bucket.Items?.Where((T item) => GetTimestamp(item) >= from && GetTimestamp(item) < latest).Take(count - list.Count).ToList();
                        if ((found?.Count ?? 0) > 0)
                        {
                            list.AddRange(found);
                        }
                        if (list.Count < count)
                        {
                            continue;
                        }
                        return list;
                    }
                    complete = false;
                    break;
                }
                finally
                {
                    Monitor.Exit(syncRoot);
                }
            }
            if (complete)
            {
                return list;
            }
            // The fallback reads [from, latest) through GetRange and keeps its first count items.
            List<T> loaded = GetRange(from, latest);
            if (loaded.Count > count)
            {
                return loaded.Take(count).ToList();
            }
            return loaded;
        }

        /// <summary>
        /// Example with the 3-minute StaleAfter: a bucket last read 4 minutes ago is removed and
        /// one read 2 minutes ago stays. Loading buckets are never removed here, but failed ones
        /// can be, which lets a later GetRange load them again.
        /// </summary>
        public void EvictStale(DateTime time)
        {
            DateTime now = DateTime.UtcNow.Subtract(StaleAfter);
            if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
            {
                throw new Exception(AlertText.Gs());
            }
            try
            {
                // The keys are copied first because removing from a Dictionary while enumerating
                // it throws.
                foreach (int key in buckets.Keys.ToList())
                {
                    if (buckets.TryGetValue(key, out var bucket) && bucket.loading == null && bucket.LastAccessUtc < now)
                    {
                        buckets.Remove(key);
                    }
                }
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// Removes every bucket index from the one holding from through the one holding to,
        /// inclusive, whatever its loading state. A bucket removed while loading receives none of
        /// its loaded items.
        /// </summary>
        public void RemoveRange(DateTime from, DateTime to)
        {
            int firstIndex = ToBucketIndex(from);
            int lastIndex = ToBucketIndex(to);
            if (!Monitor.TryEnter(syncRoot, TimeSpan.FromSeconds(60.0)))
            {
                throw new Exception(AlertText.Gs());
            }
            try
            {
                for (int i = firstIndex; i <= lastIndex; i++)
                {
                    buckets.Remove(i);
                }
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }
    }
}
